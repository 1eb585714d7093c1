using UnityEngine;

/// <summary>
/// Scales the object uniformly between scale.min (progress 0) and scale.max (progress 1).
/// </summary>
public class TweenScaleUniform : MonoBehaviour
{
	public TweenProgress tween = new TweenProgress(0.15f) { unscaledTime = true };
	public TweenEasing easing = TweenEasing.EaseOut;
	public MinMax scale = new MinMax(1f, 1.1f);

	public void StartTween(ProgressDirection direction)
	{
		tween.SetDirection(direction);
		tween.StartTween();
	}

	void Update()
	{
		if (!tween.Updating)
			return;

		tween.UpdateTween();
		transform.localScale = Vector3.one * scale.LerpUnclamped(tween.WithEasing(easing));
	}
}
