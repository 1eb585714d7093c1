using UnityEngine;

/// <summary>
/// Scales the object uniformly between scale.min (progress 0) and scale.max (progress 1).
/// </summary>
public class TweenScaleUniform : TweenBehaviour
{
	public TweenEasing easing = TweenEasing.EaseOut;
	public MinMax scale = new MinMax(1f, 1.1f);

	public TweenScaleUniform() : base(0.15f) { }

	public void StartTween(ProgressDirection direction)
	{
		tween.SetDirection(direction);
		tween.StartTween();
	}

	protected override void Apply()
	{
		transform.localScale = Vector3.one * scale.LerpUnclamped(tween.WithEasing(easing));
	}
}
