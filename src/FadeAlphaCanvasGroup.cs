/*
 * Drives the canvas group's alpha from the tween's progress, mapped through minMax.
 */
using UnityEngine;

public class FadeAlphaCanvasGroup : FadeAlpha<CanvasGroup>
{
	protected override void Apply()
	{
		fadedComponent.alpha = minMax.Lerp(tween.Progress);
	}
}
