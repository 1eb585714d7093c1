using UnityEngine;

/// <summary>
/// Fades the alpha of fadedComponent between minMax.min (progress 0) and minMax.max (progress 1).
/// </summary>
public abstract class FadeAlpha<T> : TweenBehaviour where T : Component
{
	public MinMax minMax = new MinMax(0f, 1f);
	public T fadedComponent;

	protected FadeAlpha() : base(0.3f) { }

	protected virtual void Awake()
	{
		if (fadedComponent == null)
			fadedComponent = GetComponent<T>();
	}

	public void FadeIn()
	{
		tween.SetDirection(ProgressDirection.Up);
		StartFade(false);
	}

	public void FadeOut()
	{
		tween.SetDirection(ProgressDirection.Down);
		StartFade(false);
	}

	/// <summary>
	/// Fades in the tween's direction, from its start when restart is set, else from where it is.
	/// </summary>
	public void StartFade(bool restart)
	{
		if (restart)
			tween.RestartTween();
		else
			tween.StartTween();
	}

	public void StopFade()
	{
		tween.PauseTween();
	}
}
