/*
 * On each ball bounce, turns this transform to face the contacted surface, replays a squash tween
 * on its scale and emits a puff at the contact point. The first child is counter-rotated so that
 * it keeps its orientation while the parent turns.
 */
using UnityEngine;

public class BallSquashBounce : MonoBehaviour {

	public Ball ball;

	public float tweenDuration = 0.5f;
	public AnimationCurve tweenCurve;
	public float scaleAmplitude;
	TweenProgress tween = new TweenProgress(1f);

	Vector3 finalScale;

	Transform childTransform;

	[Header("Particle System")]
	public ParticleSystem puffSystem;

	Vector3 surfaceAngle;

	private void OnEnable() {
		childTransform = transform.GetChild(0);
		tween.SetDuration(tweenDuration);
		ball.OnBounceEnter += OnBallBounce;
	}

	private void OnDisable() {
		ball.OnBounceEnter -= OnBallBounce;
	}

	private void Update() {
		if(tween.Updating) {
			tween.UpdateTween();
			finalScale = Vector3.one;
			// X grows and Y shrinks by the same amount: amplitude 0.3 with a curve value of 1
			// gives scale (1.3, 0.7, 1).
			float scaleRatio = scaleAmplitude * tweenCurve.Evaluate(tween.Progress);
			finalScale.x += scaleRatio;
			finalScale.y -= scaleRatio;
			transform.localScale = finalScale;
		}
	}

	public void OnBallBounce() {
		RotateForSquash();
		Squash();
		Puff();
	}

	private void Puff() {
		puffSystem.transform.position = ball.BounceContactPos;
		puffSystem.transform.localRotation = Quaternion.Euler(surfaceAngle);
		// Integer Random.Range excludes the maximum, so it emits 1 or 2 particles.
		puffSystem.Emit(Random.Range(1, 3));
	}

	private void RotateForSquash() {
		surfaceAngle = new Vector3(0, 0, Vector2Ext.Vector2ToDeg(ball.BounceSurfaceNormal) + 90f);
		Vector3 localAngleDiff = surfaceAngle - transform.localRotation.eulerAngles;
		// Example: with the parent at 0 and a surface angle of 30, the child turns by -30 and the
		// parent by +30, which leaves the child's world rotation unchanged.
		Vector3 rotation = childTransform.localRotation.eulerAngles - localAngleDiff;
		childTransform.localRotation = Quaternion.Euler(rotation);
		transform.localRotation = Quaternion.Euler(surfaceAngle);
	}

	private void Squash() {
		tween.RestartTween();
	}
}
