/*
 * Writes the mapped tween progress into the image colour's alpha only; Color is a copy, so it is
 * assigned back.
 */
using UnityEngine;
using UnityEngine.UI;

public class FadeAlphaImage : FadeAlpha<Image>
{
	protected override void Apply()
	{
		Color color = fadedComponent.color;
		color.a = minMax.Lerp(tween.Progress);
		fadedComponent.color = color;
	}
}
