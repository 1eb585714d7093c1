/*
 * Drives a cannon that sweeps its barrel back and forth during a serve and fires the active ball
 * when the match raises its fire event. Match.OnBallServiceInit hides all balls and calls Reveal,
 * which starts a ping-pong tween from its midpoint. Update turns that tween into the barrel angle
 * every frame. Match.FireBall calls Fire, which freezes the angle and runs FireTimer. After half a
 * second the ball launches along the frozen angle and feedback plays, then the launcher hides
 * after disappearTimer unless Show has cleared disappearing meanwhile.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Events;

public class BallLauncher : MonoBehaviour, IHideable, IHideableInstant {

	public BallLauncherSFX sfx;

	public Transform rotatingPart;
	public SquashAndStretch squashStretch;
	public ParticleSystem smokeParticles;
	public Animator animator;
	public GameObject repulsor;
	public GameObject repulsorTip;
	public Transform ballAnchor;

	[HideInNormalInspector]
	public bool hidden;

	public bool Hidden => hidden;

	[Header("Angle Tween")]
	public float tweenDuration = 1f;
	public AnimationCurve tweenCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
	/// <summary>
	/// Drives the sweep: its Progress (0..1) goes through tweenCurve and is then mapped onto
	/// -angleRange..angleRange.
	/// </summary>
	TweenProgress tween = new TweenProgress();

	/// <summary>
	/// Set by Reveal and cleared by the first Fire, so repeated FireBall events between reveals
	/// launch at most one ball.
	/// </summary>
	bool canLaunch = false;

	public float angleRange;

	[HideInNormalInspector]
	public float angle;

	[Header("Fire")]
	public float launchForce = 20f;
	public float disappearTimer = 0.5f;

	[HideInNormalInspector]
	public Vector2 velocity;

	Vector3 currRotation;

	bool disappearing;

	public UnityAction OnFire;

	private void OnEnable() {
		Match.FireBall += Fire;
		Match.OnBallServiceInit += OnBallServiceInit;
		Match.OnNewPoint += Ball.HideAll;
		animator.Rebind();
	}

	void OnDisable() {
		Match.FireBall -= Fire;
		Match.OnNewPoint -= Ball.HideAll;
		Match.OnBallServiceInit -= OnBallServiceInit;
	}

	void Update () {
		tween.UpdateTween();

		if (tween.Updating) {
			UpdateCannonAngle();
		}
	}

	void UpdateCannonAngle() {
		angle = tweenCurve.Evaluate(tween.Progress);
		// Example: with angleRange 30, a curve value of 0.5 gives 0, a value of 0 gives -30 and a
		// value of 1 gives 30.
		angle = Mathf.Lerp(-angleRange, angleRange, angle);
        currRotation = rotatingPart.rotation.eulerAngles;
		// Only the X euler angle is replaced, with its sign negated; the other axes of the current
		// rotation are kept.
		currRotation.x = -angle;
		rotatingPart.rotation = Quaternion.Euler(currRotation);
	}

	public virtual void OnBallServiceInit() {
		StopAllCoroutines();
		Ball.HideAll();
		Reveal();
	}

	public virtual void Reveal() {
		// Casts 0 or 1 at random to ProgressDirection, so the first direction of the sweep varies
		// from serve to serve.
		ProgressDirection direction = (ProgressDirection)RandomExt.ZeroOne();
		tween.SetTween(tweenDuration, direction, ProgressPlayMode.PingPong);
		// Starting at 0.5 places the barrel at the curve's midpoint before the first Update. With
		// the default linear curve that is angle 0.
		tween.Progress = 0.5f;
		UpdateCannonAngle();
		Show();

		tween.StartTween();
		canLaunch = true;
	}

	public virtual	void Fire() {
		if(canLaunch) {
			canLaunch = false;
			tween.PauseTween();
			StartCoroutine(FireTimer());
		}
	}

	IEnumerator FireTimer() {
		disappearing = true;
		// This fixed half-second delay runs before the launch and does not depend on
		// disappearTimer.
		yield return new WaitForSeconds(0.5f);
	    LaunchBall();
		FireFeedback();
		yield return new WaitForSeconds(disappearTimer);
		if (disappearing) {
			Hide();
			disappearing = false;
		}
	}

	public virtual	void LaunchBall() {
		velocity = GetBallLaunchAngle();
		Ball.GetActiveBall(true).LaunchBall(ballAnchor, velocity);
	}

	protected virtual Vector2 GetBallLaunchAngle() {
		// The angle is offset by 90 degrees before it becomes a direction, and that direction is
		// scaled by launchForce.
		return Vector2Ext.DegToVector2(angle + 90f) * launchForce;
    }
    
    public virtual void FireFeedback() {
		EventExt.Raise(OnFire);
		squashStretch.StartSquashAnim();
		smokeParticles.Emit(5);
		sfx.PlayFireBall();
	}

	public virtual void Show() {
		disappearing = false;
		animator.SetTrigger("Show");
		repulsor.SetActive(true);
		repulsorTip.SetActive(true);
		if (sfx)
			sfx.PlayAppear();
		hidden = false;
	}

	public virtual void Hide() {
		// Stops FireTimer along with any other coroutine, so a pending launch is cancelled if Hide
		// comes first.
		StopAllCoroutines();
		repulsor.SetActive(false);
		repulsorTip.SetActive(false);
		animator.SetTrigger("Hide");
		if (sfx)
			sfx.PlayDisappear();
		hidden = true;
	}

	public virtual void HideInstant() {
		// The guard keeps a call made while already hidden from retriggering the animator or
		// stopping running coroutines.
		if (!hidden) {
			disappearing = false;
			StopAllCoroutines();
			repulsor.SetActive(false);
			repulsorTip.SetActive(false);
			animator.SetTrigger("HideInstant");
			hidden = true;
		}
	}

	public virtual void ShowInstant() {
		if (hidden) {
			disappearing = false;
			StopAllCoroutines();
			repulsor.SetActive(true);
			repulsorTip.SetActive(true);
			animator.SetTrigger("ShowInstant");
			hidden = false;
		}
	}
}
