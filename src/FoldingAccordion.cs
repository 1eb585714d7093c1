/*
 * Each physics step, sets the accordion's height scale to 0.481356 times one minus the button's
 * local y, so a button at 0.5 halves it; it also plays an accordion clip on request.
 */
using UnityEngine;

public class FoldingAccordion : MonoBehaviour
{
    public Transform button;

    [Header("Sound")]
    public AudioSource audioSource;
    public AudioClip accordion;

    private void FixedUpdate()
    {
        transform.localScale = new Vector3(1.03318f, 0.481356f - (0.481356f * button.localPosition.y), 1.03318f);
    }

    public void AccordionSound()
    {
        audioSource.PlayOneShot(accordion);
    }
}
