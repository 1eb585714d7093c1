/*
 * On every goal, crossfades the mixer to the cheer snapshot over fadeInDuration. Once
 * fadeInDuration plus timeOn has passed, Update fades back to the default snapshot over
 * fadeOutDuration. With the defaults, that is 1.3 s and then an 8 s fade. A goal during a cheer
 * restarts the timer.
 */
using UnityEngine;
using UnityEngine.Audio;
public class StadiumCheers : MonoBehaviour
{
	public AudioMixerSnapshot defaultSnap;
	public AudioMixerSnapshot cheer;
	public float fadeInDuration = 0.3f;
	public float fadeOutDuration = 8f;
	public float timeOn = 1f;
	private bool cheering;
	private float startTime;
	private float waitTime;

	private void OnEnable()
	{
		Match.Goal += OnGoal;
	}

	private void OnDisable()
	{
		Match.Goal -= OnGoal;
	}

	private void Update()
	{
		if (cheering && Time.time - startTime > waitTime)
		{
			defaultSnap.TransitionTo(fadeOutDuration);
			cheering = false;
		}
	}

	public void OnGoal(PlayerTeam team)
	{
		Cheer();
	}

	private void Cheer()
	{
		cheering = true;
		startTime = Time.time;
		waitTime = fadeInDuration + timeOn;
		cheer.TransitionTo(fadeInDuration);
	}
}
