/*
 * Turns a slot-button release into a flip torque applied as paired forces at opposite corners of
 * the body. While any ground check reports contact, the torque scales with input force, toast fill
 * and tilt, and flips less than 0.2 seconds apart are ignored; airborne, only a small nudge is
 * applied. A grounded flip can restart a stabilization phase that FixedUpdate runs for about two
 * seconds, pushing the body back toward upright along a curve.
 */
using UnityEngine;

public class ToasterFlip : MonoBehaviour, ISlotReleaseAction
{
    private Rigidbody2D rb2d;
	public MinMax emptyTorque = new MinMax(320f, 500f);
	public MinMax fullTorque = new MinMax(1500f, 2500f);
	/// <summary>
	/// Starts at 1 so no stabilization runs until a grounded flip with stabilize set resets it to
	/// 0.
	/// </summary>
	private float stabilizeProgress = 1f;
	public float stabilizationForce = 10f;
	public AnimationCurve stabilizationCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.5f, 1f), new Keyframe(1f, 0f));
	public const float minYToFlip = 0.75f;

	public GroundCheck[] groundChecks;

	public ToasterBase toaster;

	[Header("Stabilize")]
	public bool stabilize;

	float lastFlipTime = -99f;

	void Reset()
	{
		toaster = GetComponent<ToasterBase>();
	}

	void Start()
	{
		rb2d = GameObjectExt.GrabComponentIfNull<Rigidbody2D>(gameObject, rb2d);
	}

	bool CheckGrounded()
	{
		for(int i = 0; i < groundChecks.Length; i++)
		{
			if(groundChecks[i].CheckGrounded())
			{
				return true;
			}
		}
		return false;
	}

	void FixedUpdate()
	{
		HandleStabilization();
	}

	void HandleStabilization()
	{
		if(stabilizeProgress < 1f)
		{
			stabilizeProgress += Time.deltaTime * 0.5f;
			stabilizeProgress = Mathf.Min(stabilizeProgress, 1f);
			Vector2 orient = toaster.GetOrientation();
			float fact = orient.x;
			if(orient.y < 0f)
			{
				// Upside down, the magnitude grows past 1 toward 2 as x nears 0: x = 0.2 gives
				// 1.8, then 0.9 after halving, keeping x's sign.
				fact = 1f + (1f - Mathf.Abs(orient.x));
				fact *= Mathf.Sign(orient.x);
			}
			fact *= 0.5f;
			float torque = stabilizationCurve.Evaluate(stabilizeProgress) * fact * stabilizationForce;
			// When the torque opposes the current spin, it is multiplied by the spin speed so it
			// brakes harder the faster the body turns.
			if(Mathf.Sign(torque) + Mathf.Sign(rb2d.angularVelocity) == 0f)
			{
				torque *= Mathf.Abs(rb2d.angularVelocity);
			}
			rb2d.AddTorque(torque);
		}
	}

	public void OnSlotRelease(ToasterSlotButton slotButton, float force)
	{
		FlipTorque(slotButton, force);
	}

	public void FlipTorque(ToasterSlotButton slot, float inputForce)
	{
		Vector2 orientation = toaster.GetOrientation();
		bool clockwise = orientation.x < 0f;

		if(CheckGrounded())
		{
			if(Time.time - lastFlipTime < 0.2f)
			{
				return;
			}
			bool rightSide = slot.slotSide == Side.Right;

			// Only the slot on the side matching the tilt direction can start a grounded flip.
			if(clockwise != rightSide)
			{
				return;
			}

			float filledFactor = slot.toaster.GetFilledFactor();

			float torque = Mathf.Lerp(emptyTorque.Lerp(inputForce), fullTorque.Lerp(inputForce), filledFactor);

			// orientation.y from -1..1 is mapped to 0..1 and squared, so upright (y = 1) gives
			// yDiff 0, and lying flat (y = 0) gives 1 - 0.25 = 0.75.
			float diff = orientation.y * 0.5f + 0.5f;
			diff = diff * diff;
			float yDiff = Mathf.Lerp(1f, 0f, diff);
			torque *= yDiff;

			AddRotateForceWithCorners(torque, clockwise);
			lastFlipTime = Time.time;
			
			if(stabilize)
			{
				stabilizeProgress = 0f;
			}
		}
		else{
			AddRotateForceWithCorners(emptyTorque.min * 0.1f, clockwise);
		}
	}

	/// <summary>
	/// The two forces point along the body's local right and left axes at diagonal corners, equal
	/// and opposite, so they rotate the body without a net push.
	/// </summary>
	public void AddRotateForceWithCorners(float force, bool clockwise)
	{
		Vector2 dirA = toaster.transform.TransformPoint(Vector2.right) - toaster.transform.position;
		Vector2 dirB = toaster.transform.TransformPoint(Vector2.left) - toaster.transform.position;

		if(clockwise)
		{
			rb2d.AddForceAtPosition(dirA.normalized * force, toaster.corners.TopRightTransformed(toaster.transform));
			rb2d.AddForceAtPosition(dirB.normalized * force, toaster.corners.BottomLeftTransformed(toaster.transform));
		}
		else{
			rb2d.AddForceAtPosition(dirB.normalized * force, toaster.corners.TopLeftTransformed(toaster.transform));
			rb2d.AddForceAtPosition(dirA.normalized * force, toaster.corners.BottomRightTransformed(toaster.transform));
		}
	}
}
