/*
 * Shows an error hint on demand. It forces the fader to full alpha, bumps and shakes, waits timeOn
 * seconds, fades out, and deactivates the object once alpha reaches zero.
 */
using UnityEngine;

public class MenuErrorHint : MonoBehaviour
{
	public FadeAlphaCanvasGroup fader;
	public SquashBump bump;
	public CameraShake shaker;
	public float timeOn;

	private float startTime;
	private bool timerCounting;

	private void Awake()
	{
		// Configures the fader once to fade downward from 1 to 0.
		fader.tween.SetDirection(ProgressDirection.Down);
		fader.minMax.min = 0;
		fader.minMax.max = 1;
	}

	private void StartError()
	{
		// The running fade is stopped and alpha is reset, so repeated errors restart the full
		// display time.
		fader.StopFade();
		fader.fadedComponent.alpha = 1;

		fader.tween.Progress = 1;

		bump.Bump();
		shaker.Shake(1);

		startTime      = Time.time;
		timerCounting  = true;
	}

	public void PromptError()
	{
		gameObject.SetActive(true);
		StartError();
	}

	private void Update()
	{
		// The fade is started once, when timeOn elapses. On later frames the object only watches
		// for alpha to reach exactly 0 and then hides itself.
		if (Time.time - startTime >= timeOn)
		{
			if (timerCounting)
			{
				fader.StartFade(true);
				timerCounting = false;
			}
			else if (fader.fadedComponent.alpha == 0)
			{
				gameObject.SetActive(false);
			}
		}
	}
}
