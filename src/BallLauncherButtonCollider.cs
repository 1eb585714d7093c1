/*
 * Turns a slider-jointed rigidbody into a pressable plunger. While armed, Update measures how far
 * the body has travelled along the joint and passes that ratio to the screen. Once the ratio
 * passes pressRatioToLock, it locks the body and raises Match.FireBall. EnablePress and
 * DisablePress arm and disarm the plunger by toggling kinematic mode and the joint.
 */
using UnityEngine;

public class BallLauncherButtonCollider : MonoBehaviour {

	public BallLauncherButtonScreen screen;
	public BallLauncherButtonSFX sfx;

	public SliderJoint2D slider;
	public Rigidbody2D rb2d;

	bool canPress;
		[Range(0f, 1f)]
	[Header("Button Press")]
	public float pressRatioToLock = 0.9f;

	float currRatio;

	public bool CanPress => !rb2d.isKinematic && slider.enabled && canPress;

	[Space]
	public bool pressureLauncher;
	bool firstActivation = true;

	public void EnablePress() {
		rb2d.velocity = Vector2.zero;
		if (screen != null) {
			// The screen is activated now, but its LEDs switch off 0.4 seconds later.
			screen.WaitAndSetActive(0.4f,false);
		}
		Activate();
	}

	public void DisablePress() {
		canPress = false;
		rb2d.velocity = Vector2.zero;
		rb2d.isKinematic = true;
		slider.enabled = false;
	}

	void Activate () {
		canPress = true;
		if(screen != null) {
			screen.progress = 0f;
		}
		if(firstActivation) {
			rb2d.isKinematic = false;
			firstActivation = false;
		}

		rb2d.isKinematic = false;
		slider.enabled = true;
	}

	void OnCollisionEnter2D(Collision2D coll) {
		if(sfx != null) {
			sfx.FullPress();
		}
	}
	
	// Update is called once per frame
	private void Update () {
		if (canPress) {
			
			// The limits are passed in reverse, so max translation maps to 0 and min maps to 1.
			// Example: limits 0..1 and translation 0.05 give 0.95, which is above 0.9 and fires.
			currRatio = Mathf.InverseLerp(slider.limits.max, slider.limits.min, slider.jointTranslation);
			if (currRatio > pressRatioToLock) {
				OnPressButton();
			} else {
				if(screen != null) {
					screen.progress = currRatio;
				}
			}
		}
	}

	void OnPressButton() {
		// Disarming before FireBall is raised keeps the next frame from firing again.
		canPress = false;
		slider.enabled = false;
		rb2d.isKinematic = true;
		rb2d.velocity = Vector2.zero;
		if (screen != null) {
			screen.progress = 1f;
			screen.FreezeProgress();
			screen.Blink();
		}
		EventExt.Raise(Match.FireBall);
		if (pressureLauncher) {
			sfx.BellSound();
		}
	}
}
