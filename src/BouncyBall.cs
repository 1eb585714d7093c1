/*
 * Reshapes each bounce of the ball. AdjustBounce is hooked into the base class's bounce
 * modifications. It clamps upward speed off floor-like surfaces between two target heights, forces
 * a minimum horizontal speed and caps the total speed. The ratio passed to ApplyAcceleration
 * scales the upper limits by a factor from 0.9 to 1.45. After each bounce, OnTurboBounce is raised
 * when speed first rises past megaBounceVelocityRange.min. While the ball touches a collider, a
 * near-zero vertical speed is bumped to 1.
 */
using Rewired;
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;

public class BouncyBall : Ball, IAccelerator {

	[Header("Debug")]
	public bool debug;

	private float lastMagnitude;
	[Header("Adjust Bounce")]
	public MinMax bounceHeight = new MinMax(-1.5f, 5.28f);
	public MinMax bounceHeightBigToasters = new MinMax(0f, 5.28f);
	public float minHorizontalSpeed = 9f;
	public float maxVelocityMagnitude = 28f;
	/// <summary>
	/// The second range is used once VariantModifiers.CurrentScale goes above 1.
	/// </summary>
	MinMax _bounceHeight => VariantModifiers.CurrentScale <= 1f ? bounceHeight : bounceHeightBigToasters;
	public MinMax megaBounceVelocityRange = new MinMax(20f, 26f);
	MinMax accelerationFactor = new MinMax(0.9f, 1.45f);
	Color debugColorLow = new Color(255f/255f, 237f/255f, 0f/255f, 0.28f);
	Color debugColorHigh = new Color(255/255f, 123/255f, 0/255f, 0.5f);
	const float horizontalForcedFactor = 0.5f;
	List<Collider2D> touchingColliders;

	public UnityAction OnTurboBounce;

	float acceleration;

	protected override void Awake() {
		base.Awake();
		BounceModifications += AdjustBounce;
		OnBounceExit += TurboBounceFeedback;
	}

	void OnCollisionStay2D(Collision2D other) {
		ForceVerticalVelocity();
	}

	protected void ForceVerticalVelocity() {
		if (rb2d.bodyType == RigidbodyType2D.Static) {
			return;
		}
		if (Mathf.Abs(rb2d.velocity.y) < 0.1f) {
			var velocity = rb2d.velocity;
			velocity.y = 1f;
			rb2d.velocity = velocity;
		}
	}

	public bool useWorldPosition;

	public void ApplyAcceleration(float ratio) {
		acceleration = ratio;
	}

	void TurboBounceFeedback() {
		float magnitude = rb2d.velocity.magnitude;
		// Fires only on the rising edge: the previous bounce was below the threshold and this one
		// is above it.
		if (lastMagnitude < megaBounceVelocityRange.min && magnitude > megaBounceVelocityRange.min) {
			EventExt.Raise(OnTurboBounce);
		}
		lastMagnitude = magnitude;
	}

	private void AdjustBounce(Collision2D coll) {
		if (Hidden) {
			return;
		}
		var rVelo = rb2d.velocity;
		// Bodies on layers 9 or 11 count as launchers. A moving launcher gives a blend of 25% of
		// twice its velocity and 75% of the ball's own.
		bool isFromLauncher = coll.gameObject.layer == 9 || coll.gameObject.layer == 11;
		float currentAccelFactor = accelerationFactor.Lerp(acceleration);
		if (isFromLauncher) {
			if (coll.rigidbody.velocity.magnitude > 1f) {
				rVelo = Vector2.Lerp(coll.rigidbody.velocity * 2f, rVelo, 0.75f);
			}
		}
		//Vertical bounce
		if (lastEnterCollision != null && lastEnterCollision.contacts != null && lastEnterCollision.contacts.Length > 0) {
			float vertical = Vector2.Dot(lastEnterCollision.contacts[0].normal.normalized, Vector2.up);
			// The squared dot with up is 1 for a flat floor and 0.25 for a surface tilted 60
			// degrees. It weights the blend below, which only applies when the normal's y is above
			// 0.3.
			vertical = Mathf.Clamp01(vertical * vertical);
			if (lastEnterCollision.contacts[0].normal.normalized.y > 0.3f) {
				float height = rb2d.GetVerticalForceToReachHeight(_bounceHeight.min, useWorldPosition);
				float maxHeight = rb2d.GetVerticalForceToReachHeight(_bounceHeight.max, useWorldPosition);
				// The lower bound is the speed needed to reach the min height. The upper bound is
				// the speed needed to reach the max height, scaled by the acceleration factor.
				float newRVeloY = Mathf.Clamp(rVelo.y, height, maxHeight * currentAccelFactor);
				rVelo.y = Mathf.Lerp(rVelo.y, newRVeloY, vertical);
			}
		}
		//Horizontal bounce
		if (Mathf.Abs(rVelo.x) < minHorizontalSpeed) {
			int sign = MathExt.SignOrZero(rVelo.x);
			// When horizontal speed is zero, a random sign is used.
			if (sign == 0)
				sign = RandomExt.Sign();
			// Example at ratio 0: the factor 0.9 gives a target of 8.1, and a ball at x 2 becomes
			// lerp(2, 8.1, 0.5) = 5.05. Off a launcher the blend weight is 0.25 instead.
			float horizontal = sign * minHorizontalSpeed * currentAccelFactor;
			float factor = horizontalForcedFactor;
			if (isFromLauncher) {
				factor *= 0.5f;
			}
			rVelo.x = Mathf.Lerp(rVelo.x, horizontal, factor);
		}
		//Clamp velocity
		rVelo = rVelo.MaxMagnitude(maxVelocityMagnitude);
		//Apply new velocity
		if (rb2d.bodyType != RigidbodyType2D.Static) {
			rb2d.SetVelocity(rVelo);
		}
	}
}
