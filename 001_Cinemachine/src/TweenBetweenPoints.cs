using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Moves the object's local position to one of its points, at once or over the tween.
/// </summary>
public class TweenBetweenPoints : MonoBehaviour
{
	public List<Vector3> points = new List<Vector3>();
	public TweenProgress tween = new TweenProgress(0.2f) { unscaledTime = true };
	public TweenEasing easing = TweenEasing.EaseOut;

	Vector3 from;
	Vector3 to;

	public void TeleportToPoint(int index)
	{
		tween.StopTween();
		transform.localPosition = points[index];
	}

	public void SwitchToPoint(int index)
	{
		from = transform.localPosition;
		to = points[index];
		tween.RestartTween();
	}

	void Update()
	{
		if (!tween.Updating)
			return;

		tween.UpdateTween();
		transform.localPosition = Vector3.LerpUnclamped(from, to, tween.WithEasing(easing));
	}
}
