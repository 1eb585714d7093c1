/*
 * Plays the ball's goal explosion. On Match.Goal it tints the smoke, trail and light for the
 * scoring team. On the ball's OnGoal it shakes the camera, bursts particles and turns on a light
 * whose intensity follows a bell-shaped tween over lightDuration. When the tween ends, the light
 * is switched off.
 */
using UnityEngine;

public class BallExplode : MonoBehaviour
{
	public Ball ball;

    [Header("Particles")]
	public ExplodeInParticles particleExploder;
	public ParticleSystem smoke;
	ParticleSystem.ColorOverLifetimeModule smokeColorModule;
	public ParticleSystem trail;
	ParticleSystem.ColorOverLifetimeModule trailColorModule;
	public BallExplodeColorSet blueExplosion;
	public BallExplodeColorSet redExplosion;

	[Header("Light")]
	public Light explosionLight;
	TweenProgress lightTween;
	public float lightDuration = 1;
	public float maxLightIntensity = 10;
	private void OnEnable()
	{
		Match.Goal += SetColor;
		if(ball != null)
			ball.OnGoal += Explode;
	}
	private void OnDisable()
	{
		Match.Goal -= SetColor;
		if (ball != null)
			ball.OnGoal -= Explode;
	}
	void Start()
	{
		smokeColorModule = smoke.colorOverLifetime;
		trailColorModule = trail.colorOverLifetime;
		// The tween is built in Start from lightDuration, so later inspector changes to the
		// duration are not picked up.
		lightTween = new TweenProgress(lightDuration);
	}
	void Update()
	{
		if (lightTween.Updating)
		{
			lightTween.UpdateTween();

			if (explosionLight != null)
				explosionLight.intensity = maxLightIntensity * lightTween.WithEasing(TweenEasing.BellShaped, 0.1f);
		}

		if(lightTween.HasEnded)
		{
			explosionLight.enabled = false;
			lightTween.Use();
		}

	}

	public void SetColor(PlayerTeam team)
	{
		// LeftTeam uses the red set and RightTeam the blue one; any other team keeps the previous
		// colors.
		if (team == PlayerTeam.LeftTeam)
		{
			smokeColorModule.color = redExplosion.smoke;
			trailColorModule.color = redExplosion.trail;
			explosionLight.color = redExplosion.lightColor;

		}
		else if (team == PlayerTeam.RightTeam)
		{
			smokeColorModule.color = blueExplosion.smoke;
			trailColorModule.color = blueExplosion.trail;
			explosionLight.color = blueExplosion.lightColor;
		}
	}

	public void Explode()
	{
		CameraShake.RemoteShake(0.8f);
		particleExploder.Explode();
		explosionLight.enabled = true;
		lightTween.RestartTween();
	}
}
