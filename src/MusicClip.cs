/*
 * One music track, with the volume and looping MusicPlayer applies when it plays it.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Scriptable Assets/Audio/Music Clip")]
public class MusicClip : ScriptableObject
{
	public AudioClip clip;
	[Range(0f, 1f)]
	public float volume = 1f;
	public bool loop = true;
}
