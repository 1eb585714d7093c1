/*
 * Plays the basket's metal-impact and ring clips as one-shots, each on its own audio source.
 */
using UnityEngine;

public class BasketSFX : MonoBehaviour
{
    public AudioSource audioSource;
    public AudioSource audioSource2;
    public AudioClip fallMetalImpact;
    public AudioClip ring;

    public void PlayFallMetalImpact()
    {
        audioSource.PlayOneShot(fallMetalImpact);
    }

    public void PlayRing()
    {
        audioSource2.PlayOneShot(ring);
    }
}
