/*
 * Update drives one TweenProgress through two phases: appearing grows the object from zero with
 * ease-out, and its end starts a bump that returns to baseScale.
 */
using UnityEngine;

/// <summary>
/// A short squash of the object's scale toward bumpScale and back. AppearWithBump first grows the
/// object from nothing, then bumps it.
/// </summary>
public class SquashBump : MonoBehaviour
{
	/// <summary>
	/// Unscaled time, so bumps still play at a time scale of 0.
	/// </summary>
	public TweenProgress tween = new TweenProgress(0.2f) { unscaledTime = true };
	public Vector3 bumpScale = new Vector3(1.2f, 0.85f, 1f);

	Vector3 baseScale;
	bool appearing;
	float appearDelay;

	void Awake()
	{
		// Captured once; both phases scale relative to it.
		baseScale = transform.localScale;
	}

	void OnDisable()
	{
		tween.StopTween();
		appearing = false;
		// Restores the resting size so disabling mid-bump leaves no distorted scale.
		transform.localScale = baseScale;
	}

	public void Bump()
	{
		appearing = false;
		tween.RestartTween();
	}

	public void AppearWithBump(float delay = 0f)
	{
		appearing = true;
		appearDelay = delay;
		transform.localScale = Vector3.zero;
		tween.RestartTween();
	}

	void Update()
	{
		// The scale stays at zero while the delay counts down.
		if (appearDelay > 0f)
		{
			appearDelay -= Time.unscaledDeltaTime;
			return;
		}

		if (!tween.Updating)
			return;

		tween.UpdateTween();
		if (appearing)
		{
			transform.localScale = Vector3.LerpUnclamped(Vector3.zero, baseScale, tween.WithEasing(TweenEasing.EaseOut));
			// Bump restarts the tween and clears HasEnded, so growth hands straight over to the
			// squash.
			if (tween.HasEnded)
				Bump();
		}
		else
		{
			Vector3 bumped = Vector3.Scale(baseScale, bumpScale);
			// Sin(p·π) is 0 at both ends and 1 at p = 0.5, so a base of 1 peaks at (1.2, 0.85, 1)
			// and settles back.
			transform.localScale = Vector3.LerpUnclamped(baseScale, bumped, tween.WithEasing(TweenEasing.BellShapedSin));
		}
	}
}
