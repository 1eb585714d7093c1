using UnityEngine;

public static class AudioClipSetExt
{
	public static void PlayOneShotFromSet(this AudioSource source, AudioClipSet set, float volumeScale = 1f)
	{
		if (!set.HasClip())
			return;

		source.PlayOneShot(set.GetRandomClip(), volumeScale);
	}

	/// <summary>
	/// Plays a clip of the set as the source's own clip, with a pitch and a volume drawn from the
	/// set's ranges when asked.
	/// </summary>
	public static void PlayFromSet(this AudioSource source, AudioClipSet set, bool randomPitch = false, bool randomVolume = false)
	{
		if (!set.HasClip())
			return;

		source.clip = set.GetRandomClip();
		if (randomPitch)
			source.pitch = set.pitchRange.GetRandomValue();
		if (randomVolume)
			source.volume = set.volumeRange.GetRandomValue();
		source.Play();
	}
}
