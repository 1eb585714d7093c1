using UnityEngine;

/// <summary>
/// Plays the canvas group's alpha from alpha.min to alpha.max.
/// </summary>
public class TweenAlphaCanvasGroup : TweenBehaviour
{
	public CanvasGroup canvasGroup;
	public MinMax alpha = new MinMax(0f, 1f);

	public TweenAlphaCanvasGroup() : base(0.2f) { }

	void Awake()
	{
		if (canvasGroup == null)
			canvasGroup = GetComponent<CanvasGroup>();
	}

	public void StartTween()
	{
		tween.RestartTween();
		Apply();
	}

	protected override void Apply()
	{
		canvasGroup.alpha = alpha.Lerp(tween.Progress);
	}
}
