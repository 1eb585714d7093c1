/*
 * Holds the hint's animator and plays its marker sound only when playAudio is set. At Awake every
 * direct child is scaled to zero.
 */
using UnityEngine;

public class PortalHint : MonoBehaviour
{
    public Animator animator;
    public AudioSource audioSource;
    public AudioClipSet markerSound;

    public bool playAudio = false;

    private void Awake()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).transform.localScale = Vector3.zero;
        }
    }

    public void PlaySound()
    {
        if (playAudio)
        {
            audioSource.PlayOneShotFromSet(markerSound);
        }
    }
}
