using System;
using UnityEngine;

/// <summary>
/// A 0..1 progress timer advanced by UpdateTween. Once stops at the end (1 going Up, 0 going Down)
/// and sets HasEnded until Use(); Loop wraps; PingPong turns back at each end.
/// </summary>
[Serializable]
public class TweenProgress
{
	[SerializeField] float duration = 1f;
	[SerializeField] ProgressDirection direction;
	[SerializeField] ProgressPlayMode playMode;
	public bool unscaledTime;

	float progress;
	bool updating;
	bool hasEnded;

	public ProgressDirection Direction => direction;
	public bool Updating => updating;
	public bool HasEnded => hasEnded;

	public float Progress
	{
		get { return progress; }
		set { progress = Mathf.Clamp01(value); }
	}

	public TweenProgress(float duration = 1f, ProgressDirection direction = ProgressDirection.Up, ProgressPlayMode playMode = ProgressPlayMode.Once)
	{
		SetTween(duration, direction, playMode);
		progress = StartValue;
	}

	float StartValue => direction == ProgressDirection.Up ? 0f : 1f;

	public void SetTween(float duration, ProgressDirection direction, ProgressPlayMode playMode)
	{
		SetDuration(duration);
		SetDirection(direction);
		this.playMode = playMode;
	}

	public void SetDuration(float duration)
	{
		this.duration = duration;
	}

	public void SetDirection(ProgressDirection direction)
	{
		this.direction = direction;
	}

	/// <summary>
	/// Runs on from the current progress.
	/// </summary>
	public void StartTween()
	{
		updating = true;
		hasEnded = false;
	}

	public void RestartTween()
	{
		progress = StartValue;
		StartTween();
	}

	public void PauseTween()
	{
		updating = false;
	}

	public void StopTween()
	{
		updating = false;
		progress = StartValue;
	}

	/// <summary>
	/// Clears HasEnded once the end has been handled.
	/// </summary>
	public void Use()
	{
		hasEnded = false;
	}

	public void UpdateTween()
	{
		if (!updating)
			return;

		float delta = unscaledTime ? Time.unscaledDeltaTime : Time.deltaTime;
		float step = duration > 0f ? delta / duration : 1f;
		progress += direction == ProgressDirection.Up ? step : -step;

		if (progress >= 0f && progress <= 1f)
			return;

		switch (playMode)
		{
			case ProgressPlayMode.Once:
				progress = Mathf.Clamp01(progress);
				updating = false;
				hasEnded = true;
				break;
			case ProgressPlayMode.Loop:
				progress = Mathf.Repeat(progress, 1f);
				break;
			case ProgressPlayMode.PingPong:
				progress = Mathf.PingPong(progress, 1f);
				direction = direction == ProgressDirection.Up ? ProgressDirection.Down : ProgressDirection.Up;
				break;
		}
	}

	/// <summary>
	/// The progress passed through an easing. For BellShaped, param is where the peak sits (0 gives
	/// the middle).
	/// </summary>
	public float WithEasing(TweenEasing easing, float param = 0f)
	{
		float p = progress;
		switch (easing)
		{
			case TweenEasing.EaseIn:
				return p * p;
			case TweenEasing.EaseOut:
				return 1f - (1f - p) * (1f - p);
			case TweenEasing.Sin:
				return 0.5f - 0.5f * Mathf.Cos(p * Mathf.PI);
			case TweenEasing.BellShaped:
				float peak = param > 0f && param < 1f ? param : 0.5f;
				float t = p < peak ? p / peak : (1f - p) / (1f - peak);
				return t * t * (3f - 2f * t);
			case TweenEasing.BellShapedSin:
				return Mathf.Sin(p * Mathf.PI);
			default:
				return p;
		}
	}
}
