/*
 * Shows the button's press progress as a row of LEDs plus a light whose intensity scales with it.
 * Update redraws only while neither blinking nor animated is set. FreezeProgress and WaitTimer set
 * animated, so that the coroutines or OnShowButton can hold the LEDs in a fixed state. On a full
 * press the collider sets progress to 1, freezes it and calls Blink, which flashes the LEDs and
 * rings the bell a quarter-second later.
 */
using TMPro;
using UnityEngine;
using System.Collections;
using UnityEngine.Events;

public class BallLauncherButtonScreen : MonoBehaviour {

	public BallLauncherButton button;
	public BallLauncherButtonSFX sfx;

    public MeshRenderer[] leds;
    public Light screenLight;

    public Material offMaterial;
    public Material onMaterial;

    public float progress;

	public float maxLightIntensity = 8f;

	public UnityAction OnBlink;

    bool blinking;
	bool animated;
	float waitTime;
	bool nextState;
    
	void Awake() {
		// Subscribed once for the object's whole lifetime, so OnShowButton runs even while this
		// object is inactive.
		button.OnShow += OnShowButton;
	}

	private void OnDestroy() {
		button.OnShow -= OnShowButton;
	}

	private void OnEnable() {
		// Deactivating the object stops its coroutines, which can leave BlinkTimer unfinished with
		// blinking still true; this reset clears that.
		blinking = false;
    }

	public void OnShowButton() {
		SetAllLeds(true);
		FreezeProgress();
	}

    public void SetAllLeds(bool state) {
        foreach (MeshRenderer led in leds) {
            led.material = state ? onMaterial : offMaterial;
        }
    }

	public void FreezeProgress() {
		animated = true;
	}

	private void Update() {
		if (blinking || animated) {
			return;
		}
        
		progress = Mathf.Clamp01(progress);

		if(sfx != null) {
			sfx.SetJaugeProgress(progress);
		}

		// Example: with 10 LEDs, progress 1 lights 9 of them and progress 0.5 lights
		// RoundToInt(4.5), which is 4, so Update lights at most 9 of 10.
		int litLedCount = Mathf.RoundToInt(progress * leds.Length * 0.9f);
		for (int i = 0; i < leds.Length; i++) {
			if (i < litLedCount) {
				leds[i].material = onMaterial;
			} else {
				leds[i].material = offMaterial;
			}
		}
		screenLight.intensity = progress * maxLightIntensity;
	}

    public void Blink() {
		EventExt.Raise(OnBlink);
		if (isActiveAndEnabled) StartCoroutine(BlinkTimer());
        if (isActiveAndEnabled) StartCoroutine(BlinkSFXTimer());
    }

	public void WaitAndSetActive(float duration, bool state) {
		// Activated first because a coroutine needs an active object; the isActiveAndEnabled check
		// still skips it when a parent is inactive.
		gameObject.SetActive(true);
		waitTime = duration;
		nextState = state;
		if (isActiveAndEnabled) StartCoroutine(WaitTimer());
	}

	IEnumerator WaitTimer() {
		animated = true;
		yield return new WaitForSeconds(waitTime);
		SetAllLeds(nextState);
		animated = false;
    }

	IEnumerator BlinkTimer() {
		// A Blink that arrives while another is running is ignored.
		if(!blinking) {
			blinking = true;
			SetAllLeds(true);
			yield return new WaitForSeconds(0.25f);
			SetAllLeds(false);
			yield return new WaitForSeconds(0.1f);
			SetAllLeds(true);
			blinking = false;
		}
	}

	IEnumerator BlinkSFXTimer() {
        yield return new WaitForSeconds(0.25f);
        if (sfx != null) {
            sfx.BellSound();
        }
    }
}
