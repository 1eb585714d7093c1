using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Moves the object's local position to one of its points, at once or over the tween.
/// </summary>
public class TweenBetweenPoints : TweenBehaviour
{
	public List<Vector3> points = new List<Vector3>();
	public TweenEasing easing = TweenEasing.EaseOut;

	Vector3 from;
	Vector3 to;

	public TweenBetweenPoints() : base(0.2f) { }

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

	protected override void Apply()
	{
		transform.localPosition = Vector3.LerpUnclamped(from, to, tween.WithEasing(easing));
	}
}
