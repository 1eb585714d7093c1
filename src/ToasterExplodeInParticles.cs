/*
 * Adds toaster-specific behaviour to a particle explosion. ChangeSkin recolours the metal parts,
 * smoke and trails to match the toaster's colour. Hit plays a smaller burst with a damage sound,
 * while ExplodeToaster plays the full burst, a break sound and hides the toaster. Both follow the
 * toaster's model parent.
 */
using UnityEngine;


public class ToasterExplodeInParticles : ExplodeInParticles
{
	#region HIT INTERRUPTION
	[Header("Toaster Explosion  Skin")]
	public ToasterExplosionSkin[] toasterExplosionSkins;
	private ParticleSystem.MainModule metalPartsModule;
	private ParticleSystem.ColorOverLifetimeModule smokeModule;
	private ParticleSystem.ColorOverLifetimeModule trailsModule;

	[Header("Hit Particle")]
	public GameObject hit;
	#endregion

	#region GENERAL DAMAGE SFX
	public AudioSource audioSource;
	public AudioClipSet damageClip;
	public AudioClipSet breakClip;
	#endregion

	#region REFERENCES
	[Header("Ref")]
	public Toaster toaster;
	#endregion

	#region METHODS
	private void Awake()
	{
		// Reads items 1, 3 and 5, so the explosion needs at least six items.
		metalPartsModule = explosion.items[3].particleSystem.main;
		smokeModule = explosion.items[1].particleSystem.colorOverLifetime;
		trailsModule = explosion.items[5].particleSystem.colorOverLifetime;
	}

	public void ChangeSkin(ToasterColor currColor)
	{
		for (int i = 0; i < toasterExplosionSkins.Length; i++)
		{
			// When several skins share a colour, each of them is applied in turn and the last one
			// wins.
			if (currColor == toasterExplosionSkins[i].toasterColor)
				ApplySkin(toasterExplosionSkins[i]);
		}
	}

	private void ApplySkin(ToasterExplosionSkin skin)
	{
		metalPartsModule = explosion.items[3].particleSystem.main;
		smokeModule = explosion.items[1].particleSystem.colorOverLifetime;
		trailsModule = explosion.items[5].particleSystem.colorOverLifetime;

		metalPartsModule.startColor = skin.metalPartsColor;
		smokeModule.color = skin.smokeColorOverLifetime;
		trailsModule.color = skin.trailsColorOverLifetime;
	}

	public void Hit()
	{
		int[] counts = new int[explosion.items.Length];
		for (int i = 0; i < explosion.items.Length; i++)
		{
			// A hit emits half the counts; they are put back once it is emitted.
			counts[i] = explosion.items[i].numberToEmit;
			// Integer halving: 10 becomes 5, 3 becomes 1 and 1 becomes 0.
			explosion.items[i].numberToEmit /= 2;
		}

		audioSource.PlayOneShotFromSet(damageClip);

		followTarget = toaster.modelParentObj;
		Explode();
		for (int i = 0; i < explosion.items.Length; i++)
			explosion.items[i].numberToEmit = counts[i];
		hit.SetActive(true);
	}
	public void ExplodeToaster()
	{
		audioSource.PlayOneShotFromSet(breakClip);

		followTarget = toaster.modelParentObj;
		Explode();
		// Hides the toaster after the burst has started, turns off its colliders and slots, and
		// clears any hit effect.
		toaster.Hide();
		hit.SetActive(false);
	}
	#endregion
}
