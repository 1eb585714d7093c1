/*
 * Plays a clip from one entry of sets when an animation event passes its number, and only logs a
 * warning if no AudioSource is assigned.
 */
using UnityEngine;

public class AnimationEventAudioSetPlayer : MonoBehaviour
{
	public AudioSource audioSource;
	public AudioClipSet[] sets;

	public void PlayAudioClipSet(int eventNumber)
	{
		if (audioSource == null)
		{
			Debug.LogWarning("Le champs \"AudioSource\" n'est pas rempli sur le component AnimationEventAudioSetPlayer");
			return;
		}

		// Event numbers start at 1, so event 1 selects sets[0].
		eventNumber--;
		audioSource.PlayOneShotFromSet(sets.GetItemClamped(eventNumber));
	}
}
