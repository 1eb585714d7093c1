using UnityEngine;

/// <summary>
/// Fades the light's intensity between 0 and the intensity it starts with.
/// </summary>
public class FadeLight : MonoBehaviour
{
	public Light fadedLight;
	public TweenProgress tween = new TweenProgress(1f);

	float maxIntensity;

	void Awake()
	{
		if (fadedLight == null)
			fadedLight = GetComponent<Light>();
		maxIntensity = fadedLight.intensity;
	}

	public void Fade(bool visible, bool instant)
	{
		tween.SetDirection(visible ? ProgressDirection.Up : ProgressDirection.Down);
		if (instant)
		{
			tween.PauseTween();
			tween.Progress = visible ? 1f : 0f;
			fadedLight.intensity = maxIntensity * tween.Progress;
		}
		else
		{
			tween.StartTween();
		}
	}

	void Update()
	{
		if (!tween.Updating)
			return;

		tween.UpdateTween();
		fadedLight.intensity = maxIntensity * tween.Progress;
	}
}
