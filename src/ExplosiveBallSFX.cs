/*
 * Sound for the bomb ball. Bips play on bipSource, whose pitch starts at 0.9 and rises 0.08 per
 * PitchIncreaseBip; three calls give 1.14. NormalBip and ResetPitch set it back to 0.9.
 */
using UnityEngine;

public class ExplosiveBallSFX : BallSFX
{
    [Header("Bips")]
    
    public AudioSource bipSource;

    public AudioClip bip;

    [Header("Explosion")]
    
    public AudioSetPlayer explosionSFX;
    
    public void ResetPitch()
    {
        bipSource.pitch = 0.9f;
    }

    public void PlayExplosion()
    {
        explosionSFX.Play();
    }

    public void NormalBip()
    {
        bipSource.pitch = 0.9f;
        bipSource.PlayOneShot(bip);
    }

    public void PitchIncreaseBip()
    {
        bipSource.pitch += 0.08f;
        bipSource.PlayOneShot(bip);
    }
}
