/*
 * Triggers the ParticleEvent entry for a one-based animation event number, so event 1 triggers
 * eventList[0].
 */
using UnityEngine;

public class AnimationEventParticles : MonoBehaviour
{
	public ParticleEvent[] eventList;

	public void ParticleEvent(int eventNumber)
	{
		eventNumber--;
		eventList.GetItemClamped(eventNumber).TriggerEvent();
	}
}
