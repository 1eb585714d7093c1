/*
 * Lets one side's button start the launch mechanism and locks out the other side. When the button
 * reaches its maximum, OnPress acts once per enable and only if the match variant has not already
 * taken the opposite side. It records the side, freezes the button and plays that side's
 * animation, sound and light. After 0.8 seconds the other button is tweened to its range maximum
 * over 0.25 seconds, frozen and unlit.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class SwitchOnMechanism : MonoBehaviour
{
    [Header("Ref")]
    public MatchVariantWallToastsCenter matchVariant;
    [Header("Which Side ?")]
    public bool left;
    public bool right;
    [Space]
    public Animation anim;
    public Rigidbody2DVerticalClamp button;
    public Rigidbody2DVerticalClamp otherButton;
    public float forceForOtherButton;
    bool pushed;
    [Space]
    public ButtonLightSwitch[] buttonLightSwitches;

    [Header("Sound")]
    public AudioSource[] audioSources;
    public AudioClip mechanismClip;

    private void OnEnable()
    {
        pushed = false;
        button.FreezePosition(false);
        button.OnReachMax += OnPress;
    }

    private void OnDisable()
    {
        button.OnReachMax -= OnPress;
    }

    public void OnPress()
    {
        if (pushed == true) return;
        if ((left && !matchVariant.right) || (right && !matchVariant.left))
        {
            if (left) matchVariant.left = true;
            if (right) matchVariant.right = true;
            pushed = true;
            button.FreezePosition(true);

            string side = left ? "Left" : "Right";
            // Index 0 is left and 1 is right in audioSources and buttonLightSwitches; 1 -
            // sideIndex picks the opposite side.
            int sideIndex = left ? 0 : 1;

            anim.Play("Start" + side + "Mechanism");
            StartCoroutine(DisableOtherButton(1 - sideIndex));

            audioSources[sideIndex].volume = 1;
            audioSources[sideIndex].PlayOneShot(mechanismClip);

            buttonLightSwitches[sideIndex].PutOn();
        }
    }

    IEnumerator DisableOtherButton(int index)
    {
        yield return new WaitForSeconds(0.8f);
        otherButton.rb2d.DOMoveY(otherButton.range.max, 0.25f);
        otherButton.FreezePosition(true);

        buttonLightSwitches[index].PutOff();
    }
}
