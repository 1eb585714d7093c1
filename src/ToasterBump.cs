/*
 * Turns a slot-button release into jump physics on the Rigidbody2D. Each press picks one of two
 * bumps: a ground bump when the toaster is grounded or within 0.1 s of its last grounded bump, or
 * an air bump handled by YoshiBumps. A side push follows either way. Timestamps and the previous
 * slot side are shared across presses: two quick presses can merge into a super jump, or the
 * second can cancel the first one's side push. YoshiBumps keeps the height where the toaster left
 * the ground and a timed window that starts at the first air bump. References are grabbed in
 * Start, so bumps must come after Start.
 */
using UnityEngine;
using UnityEngine.Events;
using System;


[RequireComponent(typeof(Rigidbody2D), typeof(ToasterBase))]
public class ToasterBump : MonoBehaviour, ISlotReleaseAction
{
	#region BUMP HEIGHT
	[Header("Bump Height")]
	public MinMax bumpHeight = new MinMax(2.2f, 4f);
	public MinMax fullBumpHeight = new MinMax(1.8f, 3f);
	public float sideFactor = 0.4f;
	public float upsideDownFactor = 0.75f;
	#endregion

	#region YOSHI CENTRIC
	[Header("Yoshi Air Bumps")]
	public YoshiBumps yoshiBumps = new YoshiBumps();
	#endregion

	#region SIDE FORCE
	[Header("Side Force")]
	public float sideForce = 600;
	public float maxVelocityX = 6;
	public float sideTorque;
	#endregion



	#region REFERENCES
	private ToasterBase toaster;
	private Rigidbody2D rb2d;
	public ToasterSFX sfx;
	#endregion


	#region VISUAL FEEDBACK
	public ParticleSystem normalJumpParticles;

	public ParticleSystem superJumpParticles;
	#endregion


	#region EVENTS
	public UnityAction OnAnyBump = delegate { };
	public UnityAction OnSuperJump = delegate { };
	public UnityAction OnSuperJumpFeedback = delegate { };
	public UnityAction OnGroundBump = delegate { };
	public UnityAction OnYoshiJump = delegate { };
	#endregion

	#region GENERAL
	/// <summary>
	/// Starting at -1 lets the first super jump sound play at once.
	/// </summary>
	private float lastJumpSoundTime = -1;
	private float lastGroundedBumpTime;
	private float lastSideBumpTime;

	private float lastAddedSideForce;
	private Side lastSlotSide;

	#endregion

	#region MONOBEHAVIOUR METHODS
	void Start()
	{
		GrabComponents();
	}
	private void GrabComponents()
	{
		rb2d = GetComponent<Rigidbody2D>();
		sfx = GetComponent<ToasterSFX>();
		toaster = GetComponent<ToasterBase>();
	}
	public void OnSlotRelease(ToasterSlotButton slot, float force)
	{
		Bump(slot, force, toaster.GetFilledFactor());
	}
	#endregion

	#region JUMP METHODS
	public void Bump(ToasterSlotButton _slot, float _inputForce, float _toastFilled)
	{
		OnAnyBump.Raise();

		bool grounded = toaster.Grounded();
		float timeSinceLastGroundedBump = Time.time - lastGroundedBumpTime;

		// The 0.1 s window lets a second quick press count as a ground bump even after the toaster
		// has left the ground.
		if (grounded || timeSinceLastGroundedBump < 0.1f)
		{
			// A super jump needs full input and a press inside the window. For example, a grounded
			// press at t=2.00 and a full press at t=2.05 trigger SuperJump, then a ground bump
			// that keeps the current upward speed.
			if (_inputForce >= 1 && timeSinceLastGroundedBump < 0.1f)
				SuperJump();

			GroundBump(_slot, _inputForce, _toastFilled, timeSinceLastGroundedBump);

			yoshiBumps.LeaveGround(rb2d);
		}
		else
		{
			OnYoshiJump.Raise();
			yoshiBumps.Bump(rb2d, _toastFilled, sfx, bumpHeight.max);
		}

		// The side push is applied in both cases, before lastGroundedBumpTime is updated. Inside
		// SideBump the window therefore refers to the previous grounded bump.
		SideBump(_slot, _inputForce, grounded, _toastFilled);

		// Only a press made while grounded restarts the window. Presses that fall inside the
		// window do not extend it.
		if (grounded)
			lastGroundedBumpTime = Time.time;

		lastSlotSide = _slot.slotSide;
	}
	public void MarkGroundedTime()
	{
		lastGroundedBumpTime = Time.time;
		yoshiBumps.LeaveGround(rb2d);
	}

	private void SideBump(ToasterSlotButton _slot, float _inputForce, bool grounded, float _toastFilled)
	{
		// No side push is added when the slot's toaster has an orientation y below 0.75.
		if (_slot.toaster != null && _slot.toaster.GetOrientation().y < 0.75f)
			return;

		float timeSinceLastSideBump = Time.time - lastSideBumpTime;
		lastSideBumpTime = Time.time;

		float force = this.sideForce;
		// Quick repeated side presses are weakened. A gap of 0.08 s or less gives 0.5, a gap of
		// 0.29 s gives 0.75 and a gap of 0.5 s or more gives 1.
		float kickOnGroundFactor = Mathf.InverseLerp(0.08f, 0.5f, timeSinceLastSideBump);
		kickOnGroundFactor = Mathf.Lerp(0.5f, 1, Mathf.Clamp01(kickOnGroundFactor));
		force *= kickOnGroundFactor;

		force *= grounded ? 1.25f : 1;
		// For example, a full press with fill 0.6 gives 0.4, and the next line gives
		// 0.65+0.85*0.6=1.16. A fresh grounded press therefore gives 600*1*1.25*0.4*1.16=348.
		force *= Mathf.Lerp(1 - 0f, 1 - _toastFilled, _inputForce);
		force *= Mathf.Lerp(0.65f, 1.5f, _toastFilled);

		if (_slot.slotSide == Side.Left)
			force *= -1;

		// Once the speed passes maxVelocityX in one direction, no further push is added that way.
		// A push the other way is still allowed.
		if(force < 0 && rb2d.velocity.x < -maxVelocityX)
			force = 0;

		if (force > 0 && rb2d.velocity.x > maxVelocityX)
			force = 0;

		// Pressing the opposite slot within 0.1 s of a grounded bump negates the previous push,
		// which cancels the drift. Spin is damped to a quarter.
		if (Time.time - lastGroundedBumpTime < 0.1)
		{
			if(lastSlotSide != _slot.slotSide)
				force = -lastAddedSideForce;

			rb2d.angularVelocity *= 0.25f;
		}

		rb2d.AddForce(Vector2.right * force);
		lastAddedSideForce = force;
	}
	private void GroundBump(ToasterSlotButton _slot, float _inputForce, float _toastFilled, float timeSinceLastGroundedBump)
	{
		Vector2 vel = rb2d.velocity;

		OnGroundBump.Raise();
		if (toaster.lastGroundCheck != null)
		{
			toaster.lastGroundCheck.BumpFromGround();
		}

		// Ground bumps use at least a quarter of the input force.
		if (_inputForce < 0.25f)
			_inputForce = 0.25f;

		float force = Mathf.Lerp(bumpHeight.max, fullBumpHeight.max, _toastFilled);
		// Inside the window the current upward speed is kept, and the height is scaled by input
		// squared (0.5 input gives 0.25). Otherwise vertical speed is zeroed so an earlier fall
		// does not reduce the jump.
		if (timeSinceLastGroundedBump < 0.1f)
		{
			force *= (_inputForce * _inputForce);
		}
		else
		{
			vel.y = 0;
		}


		force *= GetAngleFactor();
		vel.y += rb2d.GetVerticalForceToReachHeight(force, false) / 2;

		rb2d.velocity = vel;

		GroundJumpFeedback();
	}
	private float GetAngleFactor()
	{
		// Compares the direction at rotation + 90 degrees with the last ground normal. A dot of 1
		// gives 1, a dot of 0 gives sideFactor and a dot of -1 gives upsideDownFactor.
		var dot = Vector2.Dot((rb2d.rotation + 90).DegToVector2(), toaster.lastGroundCheck.LastGroundNormal);
		if (dot < 0)
		{
			return Mathf.Lerp(sideFactor, upsideDownFactor, -dot);
		}
		else
		{
			return Mathf.Lerp(sideFactor, 1, dot);
		}
	}
	#endregion

	#region VISUAL FEEDBACK METHODS
	public void GroundJumpFeedback()
	{
		yoshiBumps.squashStretch.StartSquashAnim(0.6f);

		if (normalJumpParticles != null)
			normalJumpParticles.Emit(2);
	}
	public void SuperJump()
	{
		OnSuperJump.Raise();
		SuperJumpFeedback();
	}

	public void SuperJumpFeedback()
	{
		OnSuperJumpFeedback.Raise();
		yoshiBumps.squashStretch.StartSquashAnim(0.8f);
		superJumpParticles.Emit(5);

		// Spaces super jump sounds at least 0.1 s apart.
		if (Time.time - lastJumpSoundTime > 0.1f)
		{
			sfx.GetAudioSource().PlayOneShotFromSet(sfx.audioSettings.superJumpSound, toaster.sfx.volumeMultiplier);
			lastJumpSoundTime = Time.time;
		}

		CameraShake.RemoteShake(0.25f);
	}
	#endregion
}

/// <summary>
/// Holds the settings and state for air bumps for one ToasterBump.
/// </summary>
[Serializable]
public class YoshiBumps
{
	#region SKILL CONSTANTS
	[Header("Settings")]
	public bool active = true;
	[Range(0, 1)]
	public float minHeightRatioToBump = 0.1f;
	public float bumpForce = 4.0f;
	public float activeTime = 1;
	[Range(0, 1)]
	public float firstBumpVelocityCancel = 1;
	#endregion

	#region VISUAL FACTOR
	public AnimationCurve bumpForceCurve;
	public float CurrentFactor { get { return currFactor; } set { currFactor = value; } }
	#endregion

	#region REFERENCES
	private float groundHeight;
	public SquashAndStretch squashStretch;
	public ParticleLauncher particles;
	#endregion

	#region GENERAL
	private float firstYoshiBumpTime;
	private float currFactor;
	private bool justLeftGround;
	private bool lastBumpGrounded;
	/// <summary>
	/// Reading returns whether the last applied air bump was the first since leaving the ground.
	/// Writing sets the flag that the next Bump checks.
	/// </summary>
	public bool JustLeftGround { get { return lastBumpGrounded; } set { justLeftGround = value; } }

	private ToasterSFX sfx;
	/// <summary>
	/// Static, so all toasters share one 0.1 s limit on jump sounds.
	/// </summary>
	private static float lastJumpSoundTime = -1;
	#endregion

	public void LeaveGround(Rigidbody2D rb2d)
	{
		justLeftGround = true;
		groundHeight = rb2d.position.y;
	}
	public void Bump(Rigidbody2D rb2d, float _toastFilled, ToasterSFX _sfx, float maxDefaultBumpHeight)
	{
		if (active)
		{
			// The toaster must be above the recorded ground height by the given ratio of the max
			// height. For example, a max of 4 with a ratio of 0.1 needs more than 0.4. Below that,
			// the feedback still plays using the previous currFactor.
			if (rb2d.position.y - groundHeight > maxDefaultBumpHeight * minHeightRatioToBump)
			{
				var vel = rb2d.velocity;
				lastBumpGrounded = justLeftGround;
				// The first air bump starts the window. With fill 0.5 and bumpForce 4, minValue is
				// 2. An upward speed of 1 becomes 1+0.5+1=2.5, while a fall at -3 is zeroed and
				// then raised by 2.5+1=3.5.
				if (justLeftGround)
				{
					firstYoshiBumpTime = Time.time;
					currFactor = bumpForceCurve.Evaluate(0f);
					if (rb2d.velocity.y < 0)
					{
						vel.y = 0;
					}

					float minValue = (1 - _toastFilled) * bumpForce;
					vel.y += Mathf.Max(minValue - rb2d.velocity.y, 0) / 2 + minValue / 2;
				}
				else
				{
					// Later bumps use time normalised to activeTime. Past the end, the method
					// returns before any feedback or flag reset. While falling, currFactor 0.5
					// with a cancel of 1 halves the speed.
					float time = (Time.time - firstYoshiBumpTime) / activeTime;
					if (time > 1)
						return;

					currFactor = bumpForceCurve.Evaluate(time);
					if (rb2d.velocity.y < 0)
					{
						vel.y *= 1 - currFactor * firstBumpVelocityCancel;
					}
				}
				rb2d.SetVelocity(vel);
			}

			sfx = _sfx;
			YoshiJumpFeedback(_sfx);

			// Cleared after the feedback, so particles and sound still treat the first bump as the
			// big one.
			justLeftGround = false;
		}
	}


	public void YoshiJumpFeedback(ToasterSFX sfx)
	{
		#region VISUALS
		if (particles != null && currFactor > 0.4f)
		{
			// Index 0 plays for the first bump after leaving the ground and index 1 for the bumps
			// after it.
			int index = justLeftGround ? 0 : 1;
			particles.items[index].EmitItem();
		}

		if (squashStretch != null)
			squashStretch.StartSquashAnim(currFactor * 0.8f);
		#endregion

		#region SOUND
		if (sfx != null)
		{
			PlayJumpSound(justLeftGround, currFactor * sfx.volumeMultiplier);
		}
		#endregion
	}


	public void PlayJumpSound(bool big, float force)
	{
		if (Time.time - lastJumpSoundTime > 0.1f)
		{
			var sound = big ? sfx.audioSettings.bigJumpSound : sfx.audioSettings.smallJumpSound;
			sfx.GetAudioSource().PlayOneShotFromSet(sound, force);
			lastJumpSoundTime = Time.time;
		}
	}
}
