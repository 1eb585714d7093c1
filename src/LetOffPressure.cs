/*
 * While the button rigidbody rises at 0.1 or more on y, smoke emits at 15 and the sound eases
 * toward full volume with pitch clamped to 0.8–1.2, so a speed of 1.5 gives 1.2. Otherwise
 * emission drops to 0 at once and the volume eases to 0. OnEnable mutes the source, so each enable
 * fades in from silence.
 */
using System.Collections.Generic;
using UnityEngine;

public class LetOffPressure : MonoBehaviour
{
    public Rigidbody2D buttonRb2d;
    [Space]
    public List<ParticleSystem> smokes;
    /// <summary>
    /// Two emission handles, one per smoke; the loops index this array by smoke, so smokes may list
    /// at most two.
    /// </summary>
    ParticleSystem.EmissionModule[] smokeEmissions = new ParticleSystem.EmissionModule[2];

    [Header("Sound")]
    public AudioSource audioSource;

    private void OnEnable()
    {
        audioSource.volume = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (buttonRb2d.velocity.y >= 0.1f)
        {
            for (int i = 0; i < smokes.Count; i++)
            {
                smokeEmissions[i] = smokes[i].emission;
                smokeEmissions[i].rateOverTime = 15;
                audioSource.pitch = Mathf.Clamp(buttonRb2d.velocity.y, 0.8f, 1.2f);
                audioSource.volume = Mathf.Lerp(audioSource.volume, 1, Time.deltaTime * 2);
            }
        }
        else
        {
            for (int i = 0; i < smokes.Count; i++)
            {
                smokeEmissions[i] = smokes[i].emission;
                smokeEmissions[i].rateOverTime = 0;
                audioSource.volume = Mathf.Lerp(audioSource.volume, 0, Time.deltaTime * 2);
            }
        }
    }
}
