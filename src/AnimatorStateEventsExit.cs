/*
 * Runs a callback once when an Animator leaves a named state. The extension methods register the
 * state name and action on every AnimatorStateEventHolder behaviour in the controller, and two of
 * them then Play that state. When a holder receives OnStateExit, it invokes the actions whose name
 * matches the exiting state and then clears its whole list. Registrations are therefore one-shot,
 * and registrations that did not match are dropped as well.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
public class AnimatorStateEventHolder : StateMachineBehaviour
{
	public List<AnimatorStateEvent> events = new List<AnimatorStateEvent>();
	public void AddEvent(string stateName, UnityAction action)
	{
		events.Add(new AnimatorStateEvent(stateName, action));
	}

	public override void OnStateExit(Animator animator, AnimatorStateInfo animatorStateInfo, int layerIndex)
	{
		for (int i = 0; i < events.Count; i++)
		{
			// IsName matches either the short state name or the full layer path.
			if (animatorStateInfo.IsName(events[i].stateName) && events[i].action != null)
				events[i].action.Invoke();
		}
		// Every exit clears the list. An event registered for state B is lost if another state
		// that carries this behaviour exits first.
		events.Clear();
	}
}
public struct AnimatorStateEvent
{
	public string stateName;
	public UnityAction action;

	public AnimatorStateEvent(string stateName, UnityAction action)
	{
		this.action = action;
		this.stateName = stateName;
	}
}
public static class StateEventExtensions
{
	public static void PlayWithExitEvent(this Animator animator, string state, UnityAction action)
	{
		AnimatorStateEventHolder[] behaviours = animator.GetBehaviours<AnimatorStateEventHolder>();

		for (int i = 0; i < behaviours.Length; i++)
		{
			behaviours[i].AddEvent(state, action);
		}

		// With no holder the state still plays, but the action never fires.
		if (behaviours.Length == 0)
			Debug.LogWarning("You are trying to call an exit event on an animator without AnimatorStateEventHolder.");

		animator.Play(state);
	}
	public static void PlayWithExitEvent(this Animator animator, string state, UnityAction action, int layer, float time)
	{
		AnimatorStateEventHolder[] behaviours = animator.GetBehaviours<AnimatorStateEventHolder>();

		for (int i = 0; i < behaviours.Length; i++)
		{
			behaviours[i].AddEvent(state, action);
		}

		if (behaviours.Length == 0)
			Debug.LogWarning("You are trying to call an exit event on an animator without AnimatorStateEventHolder.");

		animator.Play(state, layer, time);
	}
	/// <summary>
	/// Registers only and does not Play, so the caller must enter the state some other way.
	/// </summary>
	public static void AddExitEvent(this Animator animator, string state, UnityAction action)
	{
		AnimatorStateEventHolder[] behaviours = animator.GetBehaviours<AnimatorStateEventHolder>();

		foreach (AnimatorStateEventHolder behaviour in behaviours)
		{
			behaviour.AddEvent(state, action);
		}
	}
}
