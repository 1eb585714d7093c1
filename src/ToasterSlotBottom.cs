/*
 * On collision, plays a slot-shake clip through the linked ToasterSFX source, with volume from
 * relative speed within the shake velocity range; nothing plays when ToasterSFX is missing.
 */
using UnityEngine;

public class ToasterSlotBottom : MonoBehaviour
{
	public ToasterSFX toasterSFX;
	void OnCollisionEnter2D(Collision2D coll)
	{
		float relativeVel = coll.relativeVelocity.magnitude;
		PlayShakeSound(relativeVel, coll.gameObject);
	}

	public void PlayShakeSound(float relativeVel, GameObject gameObj)
	{
		if(toasterSFX != null)
		{
			float volume = MinMaxExt.InverseLerp(toasterSFX.audioSettings.shakeVelocityRange, relativeVel);
			AudioClipSetExt.PlayOneShotFromSet(toasterSFX.GetAudioSource(), toasterSFX.audioSettings.slotShakeClips, volume);
		}
	}
}
