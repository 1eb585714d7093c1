/*
 * Each metal impact raises the pitch by 0.01 from the 0.5 set on enable, so the tenth impact plays
 * at 0.6.
 */
using UnityEngine;

public class WallSFX : MonoBehaviour
{
    public AudioSource audioSource;
    public AudioClip audioClip;

    private void OnEnable()
    {
        audioSource.pitch = 0.5f;
    }

    public void PlayMetalImpact()
    {
        audioSource.pitch += 0.01f;
        audioSource.PlayOneShot(audioClip);
    }
}
