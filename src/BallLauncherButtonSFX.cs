/*
 * Plays the launcher button's sounds. The copter loop follows the button's OnShow and OnHide, and
 * one-shot clips cover the press and the bell. A gauge loop plays only while the button is visible
 * and pressable, with pitch and volume following the progress that the screen pushes in through
 * SetJaugeProgress.
 */
using UnityEngine;

public class BallLauncherButtonSFX : MonoBehaviour {

	public BallLauncherButton launcherButton;

	public AudioSource source;
	public AudioSource copterSource;
	public AudioSource jaugeSource;
	public AudioClipSet press;
	public AudioClipSet validation;

	public MinMax jaugePitch;
	public AnimationCurve jaugeVolumeCurve;
	public float maxJaugeVolume;

	float jaugeProgress;

	void OnEnable() {
		launcherButton.OnShow += OnShow;
		launcherButton.OnHide += OnHide;
	}

	void OnDisable() {
		launcherButton.OnShow -= OnShow;
		launcherButton.OnHide -= OnHide;
	}

	public void OnShow() {
		copterSource.Play();
	}

	public void OnHide() {
		copterSource.Stop();
	}

	public void SetJaugeProgress(float progress) {
		jaugeProgress = progress;
	}

	void Update() {
		if(!launcherButton.Hidden && launcherButton.MechanismEnabled) {
			if(!jaugeSource.isPlaying) {
				jaugeSource.Play();
			}			
			// Every frame, pitch is lerped across jaugePitch and volume is the curve value scaled
			// by maxJaugeVolume, both from the last progress received.
			jaugeSource.pitch = jaugePitch.Lerp(jaugeProgress);
			jaugeSource.volume = jaugeVolumeCurve.Evaluate(jaugeProgress) * maxJaugeVolume;
		} 
		else {
			if (jaugeSource.isPlaying) {
				jaugeSource.Stop();
			}
		}
	}

	public void FullPress() {
		source.PlayOneShotFromSet(press);
	}

	public void BellSound() {
		source.PlayOneShotFromSet(validation);
	}
}
