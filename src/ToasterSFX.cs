/*
 * Plays a hit sound on each collision, with volume taken from the relative speed's position in the
 * style's velocity range, squared and clamped, through a source from the collection or, when none
 * is set, slotSource.
 */
using UnityEngine;

public class ToasterSFX : MonoBehaviour
{
	public Rigidbody2D rb2d;

	[Header("Source")]
	public AudioSourceCollection collection;

	public ToasterAudioStyle audioSettings;

	public AudioClipSet tennisScreams;

	public float volumeMultiplier = 1f;

	public AudioSource slotSource;

	void Awake()
	{
		rb2d = GameObjectExt.GrabComponentIfNull<Rigidbody2D>(gameObject, rb2d);
		GetAudioSource();
	}

	public AudioSource GetAudioSource()
	{
		if(collection == null)
			return slotSource;
		return collection.GetNext();
	}

	void OnCollisionEnter2D(Collision2D coll)
	{
		PlayHitSound(coll.relativeVelocity.magnitude, coll.gameObject);
	}

	public void PlayHitSound(float relativeVel, GameObject gameObj)
	{
		float volume = MinMaxExt.InverseLerp(audioSettings.velocityRange, relativeVel);
		// Squaring quietens soft hits: halfway through the range gives 0.25.
		volume = Mathf.Clamp01(volume * volume);
		AudioClipSetExt.PlayOneShotFromSet(GetAudioSource(), audioSettings.hitClips, volume * volumeMultiplier);
	}
}
