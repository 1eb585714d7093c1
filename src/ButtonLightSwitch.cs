/*
 * Lights this mesh and bottomButton and plays a click when something touches the button, then
 * turns both off one second after contact ends. Other components also call PutOn and PutOff, which
 * rely on the materials Start caches.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ButtonLightSwitch : MonoBehaviour
{
    Material mat;
    public Color off, on;
    [Space]
    public MeshRenderer bottomButton;
    Material matBottomButton;
    public Color offB, onB;

    [Header("Sound")]
    public AudioSource audioSource;
    public AudioClip audioClip;

    private void Start()
    {
        // Renderer.material returns this renderer's own copy, so recoloring leaves other objects
        // that share the material unchanged.
        mat = GetComponent<MeshRenderer>().material;
        matBottomButton = bottomButton.GetComponent<MeshRenderer>().material;
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        StopAllCoroutines();
        PutOn();
    }

    private void OnCollisionExit2D(Collision2D other)
    {
        // Each exit starts its own one-second timer; a new touch cancels the timers still running.
        StartCoroutine(LightOff());
    }

    IEnumerator LightOff()
    {
        yield return new WaitForSeconds(1f);
        PutOff();
    }

    public void PutOn()
    {
        mat.color = on;
        matBottomButton.color = onB;

        audioSource.volume = 0.5f;
        audioSource.PlayOneShot(audioClip);
    }

    public void PutOff()
    {
        mat.color = off;
        matBottomButton.color = offB;
    }
}
