using UnityEngine;

public class FadeAlphaCanvasGroup : FadeAlpha<CanvasGroup>
{
	protected override void SetAlpha(float alpha)
	{
		fadedComponent.alpha = alpha;
	}
}
