using UnityEngine;

/// <summary>
/// A set of interchangeable clips; each play picks one at random, with the pitch and volume ranges
/// used when a player asks for random pitch or volume.
/// </summary>
[CreateAssetMenu(menuName = "Scriptable Assets/Audio/Audio Clip Set")]
public class AudioClipSet : ScriptableObject
{
	public AudioClip[] clips;
	public MinMax pitchRange = new MinMax(1f, 1f);
	public MinMax volumeRange = new MinMax(1f, 1f);

	public bool HasClip()
	{
		return clips != null && clips.Length > 0;
	}

	public AudioClip GetRandomClip()
	{
		return HasClip() ? clips[Random.Range(0, clips.Length)] : null;
	}
}
