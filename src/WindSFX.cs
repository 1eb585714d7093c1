/*
 * Plays audioClip once on audioSource, layered over anything already playing there.
 */
using UnityEngine;

public class WindSFX : MonoBehaviour {

    public AudioSource audioSource;

    public AudioClip audioClip;

    public void PlayWind()
    {
        audioSource.PlayOneShot(audioClip);
    }
}
