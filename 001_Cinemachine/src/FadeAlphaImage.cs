using UnityEngine;
using UnityEngine.UI;

public class FadeAlphaImage : FadeAlpha<Image>
{
	protected override void SetAlpha(float alpha)
	{
		Color color = fadedComponent.color;
		color.a = alpha;
		fadedComponent.color = color;
	}
}
