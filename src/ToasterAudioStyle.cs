/*
 * Per-toaster sound settings: clip sets for hits, slot shakes, presses, releases and jumps, with
 * speed ranges and a release volume curve alongside.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Scriptable Assets/Players/Toaster Audio Style")]
public class ToasterAudioStyle : ScriptableObject
{
	[Header("Hits")]
	public MinMax velocityRange;
	public AudioClipSet hitClips;
	public MinMax shakeVelocityRange;
	public AudioClipSet slotShakeClips;

	[Header("Slots")]
	public AudioClipSet pressClips;
	public AudioClipSet releaseClips;
	public AudioClipSet smallReleaseClips;
	/// <summary>
	/// Defaults to a linear curve from 0 to 1, so output equals input unless edited.
	/// </summary>
	public AnimationCurve releaseVolume = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));

	[Header("Jumps")]
	public AudioClipSet superJumpSound;
	public AudioClipSet bigJumpSound;
	public AudioClipSet smallJumpSound;
}
