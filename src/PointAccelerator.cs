/*
 * Ramps an acceleration ratio from 0 to 1 after each FireBall and passes it every frame to the
 * accelerator component, which must implement IAccelerator. A goal resets the ratio to 0 and stops
 * the ramp, leaving the last value passed in place.
 */
using UnityEngine;

public class PointAccelerator : MonoBehaviour {

	public Component accelerator;

	public float currentRatio { get; private set; }

	public const float accelerationTime = 25f;

	bool accelerating;

	void OnEnable() {
		Match.FireBall += OnFireBall;
		Match.Goal += OnGoal;
	}

	void OnDisable() {
		Match.FireBall -= OnFireBall;
		Match.Goal -= OnGoal;
	}

	void Update() {
		if (!accelerating) {
			return;
		}

		if (currentRatio < 1f) {
			// Each frame adds deltaTime/25, so the ratio reaches 0.5 after 12.5 seconds.
			currentRatio += Time.deltaTime / accelerationTime;
		} else {
			currentRatio = 1f;
		}

		(accelerator as IAccelerator).ApplyAcceleration(currentRatio);
	}

	public void OnGoal(PlayerTeam team) {
		currentRatio = 0f;
		accelerating = false;
	}

	public void OnFireBall() {
		currentRatio = 0f;
		accelerating = true;
	}
}
