/*
 * Maps numbered animation events to camera shakes; each entry pairs a CameraShake with the power
 * it is given.
 */
using UnityEngine;

public class AnimationEventCamShake : MonoBehaviour
{
	public CameraShakeEvent[] eventList;

	public void CameraShakeEvent(int eventNumber)
	{
		// Event numbers start at 1: event 2 uses eventList[1].
		eventNumber--;
		eventList.GetItemClamped(eventNumber).Shake();
	}
}

[System.Serializable]
public class CameraShakeEvent
{
	public CameraShake camShake;
	public float power;

	public void Shake()
	{
		camShake.Shake(power);
	}
}
