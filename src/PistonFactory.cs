/*
 * Fires the animator's press trigger at random intervals: a countdown drawn from pressCooldown
 * falls by frame time, and when it reaches zero or below, Press draws a new countdown and fires
 * the trigger.
 */
using UnityEngine;
using DG.Tweening;

public class PistonFactory : MonoBehaviour
{
	[Header("Pess Animation")]
	public Animator animator;
	public string pressTrigger;
	public MinMax pressCooldown;

	float nextPressTimer;

	void Start () {
		GetNextPressTime();
	}

	void Update()
	{
		if (nextPressTimer > 0)
		{
			nextPressTimer -= Time.deltaTime;
		} else
		{
			Press();
		}
	}

	void GetNextPressTime()
	{
		nextPressTimer = pressCooldown.GetRandomValue();
	}

	public void Press()
	{
		// Restarting here means a call from outside also postpones the next automatic press.
		GetNextPressTime();
		animator.SetTrigger(pressTrigger);
	}
}
