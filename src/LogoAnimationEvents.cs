/*
 * Exposes a public method that plays the assigned AudioSource when called.
 */
using UnityEngine;

public class LogoAnimationEvents : MonoBehaviour
{
    public AudioSource source;

    public void LogoInSound()
    {
        source.Play();
    }
}
