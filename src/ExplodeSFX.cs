/*
 * Plays a clip from the configured set on the audio source, but only when the set has a clip.
 */
using UnityEngine;

public class ExplodeSFX : MonoBehaviour {

	[Header("Explode")]
	public AudioSource explodeSource;
	public AudioClipSet explodeClips;

	public void PlaySound()
	{
		if(explodeClips.HasClip())
		{
			explodeSource.PlayFromSet(explodeClips, true, true);
		}
	}
}
