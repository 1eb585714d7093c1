/*
 * Each frame advances a noise coordinate by frequency times frame time, samples Perlin noise there
 * plus seed, passes the sample to amplitude.Lerp and writes the result as the image's alpha, so
 * instances with different seeds flicker out of step.
 */
using UnityEngine;

public class AlphaFicker : MonoBehaviour
{
	public float frequency = 1f;
	public SpriteOrImage image;
	public MinMax amplitude;

	float tweenProgress;
	float currAlpha;

	public float seed;

	void Update()
	{
		tweenProgress += Time.deltaTime * frequency;

		currAlpha = Mathf.PerlinNoise(tweenProgress + seed, 0);
		currAlpha = amplitude.Lerp(currAlpha);

		SetAlpha(currAlpha);
	}

	public void SetAlpha(float alpha)
	{
		Color color = image.color;
		color.a = alpha;
		image.color = color;
	}
}
