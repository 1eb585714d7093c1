/*
 * Squashes and stretches the object's scale around the scale recorded at Start. StartSquashAnim
 * starts a timed run, and LateUpdate samples squashAnim over animTime, scaled by animPower and the
 * optional factor. squashFactor can also be set directly from the inspector. testSwitch starts one
 * run from the inspector.
 */
using UnityEngine;
public class SquashAndStretch : MonoBehaviour
{
	public Vector2 squashPower = new Vector2(1f, 1f);
	[Header("Squash options")]
	[Range(-0.8f, 0.8f)]
	public float squashFactor = 0f;
	[Header("Animation")]
	public AnimationCurve squashAnim;
	public float animTime = 0.5f;
	public float animPower = 1f;
	public bool testSwitch = false;
	private float optionalFactor;
	private Vector3 baseScale;
	private bool animated;
	private float startTime;

	private void Start()
	{
		baseScale = transform.localScale;
	}

	public void StartSquashAnim()
	{
		StartSquashAnim(1f);
	}

	public void StartSquashAnim(float _optionalFactor)
	{
		squashFactor = 0f;
		startTime = Time.time;
		optionalFactor = _optionalFactor;
		animated = true;
	}

	private void LateUpdate()
	{
		if (testSwitch)
		{
			StartSquashAnim();
			testSwitch = false;
		}

		if (animated)
		{
			float progress = Time.time - startTime;
			progress /= animTime;
			// When the run ends, the factor returns to 0 and the base scale is written once. After
			// that, the scale is no longer touched.
			if (progress >= 1f)
			{
				squashFactor = 0f;
				animated = false;
				ApplySquash();
			}
			else
			{
				// Progress is normalised to 0–1, so the curve's x axis spans the whole animation.
				progress = squashAnim.Evaluate(progress) * animPower * optionalFactor;
				squashFactor = progress;
			}
		}

		if (squashFactor != 0f)
		{
			ApplySquash();
		}
	}

	private void ApplySquash()
	{
		Vector3 scale = baseScale;
		// With factor 0.5 and power (1,1), the squared term is 0.25, giving x × 0.75 and y × 1.25.
		// A factor of -0.5 flips the sign, giving x × 1.25 and y × 0.75.
		scale.x *= 1f - Mathf.Pow(squashFactor, 2f) * Mathf.Sign(squashFactor) * squashPower.x;
		scale.y *= 1f + Mathf.Pow(squashFactor, 2f) * Mathf.Sign(squashFactor) * squashPower.y;
		transform.localScale = scale;
	}
}
