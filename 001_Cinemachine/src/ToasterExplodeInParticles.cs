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
		// Explosion items 1, 3 and 5 are taken to be smoke, metal parts and trails, so the
		// explosion set needs at least six items.
		metalPartsModule = explosion.items[3].particleSystem.main;
		smokeModule = explosion.items[1].particleSystem.colorOverLifetime;
		trailsModule = explosion.items[5].particleSystem.colorOverLifetime;
	}

	public void ChangeSkin(ToasterColor currColor)
	{
		for (int i = 0; i < toasterExplosionSkins.Length; i++)
		{
			if (currColor == toasterExplosionSkins[i].toasterColor)
				ApplySkin(toasterExplosionSkins[i]);
		}
	}

	private void ApplySkin(ToasterExplosionSkin skin)
	{
		// Refetched because the particle modules are structs looked up from the systems when
		// assigned.
		metalPartsModule = explosion.items[3].particleSystem.main;
		smokeModule = explosion.items[1].particleSystem.colorOverLifetime;
		trailsModule = explosion.items[5].particleSystem.colorOverLifetime;

		metalPartsModule.startColor = skin.metalPartsColor;
		smokeModule.color = skin.smokeColorOverLifetime;
		trailsModule.color = skin.trailsColorOverLifetime;
	}

	public void Hit()
	{
		for (int i = 0; i < explosion.items.Length; i++)
		{
			// A hit halves the emit counts and a full explosion doubles them, so counts stay right
			// only if each hit is paired with an explosion; odd counts lose one to integer
			// division.
			explosion.items[i].numberToEmit /= 2;
		}

		audioSource.PlayOneShotFromSet(damageClip);

		followTarget = toaster.modelParentObj;
		Explode();
		hit.SetActive(true);
	}
	public void ExplodeToaster()
	{
		for (int i = 0; i < explosion.items.Length; i++)
		{
			explosion.items[i].numberToEmit *= 2;
		}

		audioSource.PlayOneShotFromSet(breakClip);

		followTarget = toaster.modelParentObj;
		Explode();
		toaster.Hide();
		hit.SetActive(false);
	}
	#endregion
}
