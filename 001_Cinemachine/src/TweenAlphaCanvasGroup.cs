using UnityEngine;

/// <summary>
/// Plays the canvas group's alpha from alpha.min to alpha.max.
/// </summary>
public class TweenAlphaCanvasGroup : MonoBehaviour
{
	public CanvasGroup canvasGroup;
	public TweenProgress tween = new TweenProgress(0.2f) { unscaledTime = true };
	public MinMax alpha = new MinMax(0f, 1f);

	void Awake()
	{
		if (canvasGroup == null)
			canvasGroup = GetComponent<CanvasGroup>();
	}

	public void StartTween()
	{
		tween.RestartTween();
		canvasGroup.alpha = alpha.Lerp(tween.Progress);
	}

	void Update()
	{
		if (!tween.Updating)
			return;

		tween.UpdateTween();
		canvasGroup.alpha = alpha.Lerp(tween.Progress);
	}
}
