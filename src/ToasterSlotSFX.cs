/*
 * Plays the slot's press and release sounds, allowing each at most once every 0.1 seconds. Release
 * squares the incoming force, notifies listeners, stops the press sound, and picks a full or small
 * release clip with a volume from a curve.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;


[RequireComponent(typeof(ToasterSFX))]
public class ToasterSlotSFX : MonoBehaviour
{
	public ToasterSFX toasterSFX;


	private float lastPressTime = -1f;
	private float lastReleaseTime = -1f;
	
	[Header("Press And Release")]
    const float minForceForSmall = 0.3f;

    public UnityAction<float> OnRelease;

	public void StartPressing()
	{
		if (Time.time - lastPressTime > 0.1f) 
		{
			toasterSFX.slotSource.PlayFromSet (toasterSFX.audioSettings.pressClips);

			lastPressTime = Time.time;
		}
	}

    public void Release(float force)
    {
        // The slot already passes a squared depth, so a release at 0.8 arrives as 0.64 and becomes
        // about 0.41 here: above 0.3, so the full release clips play.
        force *= force;

        if (OnRelease != null)
            OnRelease.Invoke(force);

        // Stopping the slot source cuts off a press sound that may still be playing.
        toasterSFX.slotSource.Stop();

        if (Time.time - lastReleaseTime > 0.1f)
        {
            AudioClipSet releaseClipSet = force > minForceForSmall ?
                toasterSFX.audioSettings.releaseClips :
                toasterSFX.audioSettings.smallReleaseClips;

            float releaseVolume = toasterSFX.audioSettings.releaseVolume.Evaluate(force);

            toasterSFX.GetAudioSource().PlayOneShotFromSet
                (releaseClipSet, releaseVolume * toasterSFX.volumeMultiplier);

            lastReleaseTime = Time.time;
        }

        // A scream needs a squared force above 0.5, meaning a press depth of about 0.92 or more
        // after both squarings.
        if (force > 0.5f && GlobalOptions.tennisMode)
        {
            toasterSFX.GetAudioSource().PlayOneShotFromSet(toasterSFX.tennisScreams);
        }
    }


}
