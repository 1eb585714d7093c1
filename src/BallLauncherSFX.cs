/*
 * Plays the launcher's fire, appear and disappear sounds as one-shots on source; a set with no
 * clips plays nothing.
 */
using UnityEngine;

public class BallLauncherSFX : MonoBehaviour
{
	public AudioSource source;
	public AudioClipSet fireBall;
	public AudioClipSet appear;
	public AudioClipSet disappear;

	public void PlayFireBall()
	{
		source.PlayOneShotFromSet(fireBall);
	}

	public void PlayAppear()
	{
		source.PlayOneShotFromSet(appear);
	}

	public void PlayDisappear()
	{
		source.PlayOneShotFromSet(disappear);
	}
}
