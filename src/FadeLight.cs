/*
 * Fade sets the direction and either runs the tween or jumps straight to its end; Apply scales the
 * intensity read in Awake by progress.
 */
using UnityEngine;

/// <summary>
/// Fades the light's intensity between 0 and the intensity it starts with.
/// </summary>
public class FadeLight : TweenBehaviour
{
	public Light fadedLight;

	float maxIntensity;

	/// <summary>
	/// The tween is one second on scaled time, so a time scale of 0 halts the fade.
	/// </summary>
	public FadeLight() : base(1f, false) { }

	void Awake()
	{
		if (fadedLight == null)
			fadedLight = GetComponent<Light>();
		// Read once, so the scene's intensity becomes the fully visible level.
		maxIntensity = fadedLight.intensity;
	}

	public void Fade(bool visible, bool instant)
	{
		tween.SetDirection(visible ? ProgressDirection.Up : ProgressDirection.Down);
		if (instant)
		{
			// Pausing first keeps Update from moving progress off the value set next.
			tween.PauseTween();
			tween.Progress = visible ? 1f : 0f;
			Apply();
		}
		else
		{
			tween.StartTween();
		}
	}

	protected override void Apply()
	{
		fadedLight.intensity = maxIntensity * tween.Progress;
	}
}
