using UnityEngine;

/// <summary>
/// Advances tween each frame while it runs and applies its progress.
/// </summary>
public abstract class TweenBehaviour : MonoBehaviour
{
	public TweenProgress tween;

	protected TweenBehaviour(float duration, bool unscaledTime = true)
	{
		tween = new TweenProgress(duration) { unscaledTime = unscaledTime };
	}

	protected abstract void Apply();

	void Update()
	{
		if (!tween.Updating)
			return;

		tween.UpdateTween();
		Apply();
	}
}
