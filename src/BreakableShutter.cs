/*
 * A damageable shutter that shows one shutter object at a time and moves to the next one on each
 * accepted hit. Hits arriving within minDamageRate of the last accepted hit are refused. Each
 * break grows the explosion particle start size by growthFactor, plays the hit clip for that
 * break, and plays a debris sound after timeBeforeDebris. Once the last shutter has broken, no
 * shutter is shown and the collider is disabled. OnEnable resets all of this so the object can be
 * reused.
 */
using System.Collections;
using UnityEngine;

public class BreakableShutter : MonoBehaviour , IFragileDamageable
{
    [Header("Shutters")]
    public GameObject[] shutters;
    private int activeShutter = 0;
    public float minDamageRate = .2f;
    Collider2D col2D;
    public AudioSource audioSource;
    public AudioClip[] hits;
    public AudioSource debrisSource;
    public AudioClip debris;
    public float timeBeforeDebris;

    [Header("Particle")]
    public ParticleSystem explode;
    public MinMax explodeSize;
    public float growthFactor;
    ParticleSystem.MainModule explodeMainModule;
    [HideInNormalInspector]public ParticleSystem.MinMaxCurve explodeStartSize;

    private float lastDamageTime = float.MinValue;
    /// <summary>
    /// lastDamageTime starts at float.MinValue, so the first hit always passes the cooldown.
    /// </summary>
    private bool isOverDamageCooldown => (Time.time - lastDamageTime) > minDamageRate;

    private void OnEnable() 
    {
        activeShutter = 0;
        shutters[activeShutter].SetActive(true);
        explodeMainModule = explode.main;
        explodeStartSize = explodeMainModule.startSize;
        // The start-size range is reset to -0.5..0 on every enable. For example, with a
        // growthFactor of 0.25, the third break gives a range of 0.25..0.75.
        explodeSize.min = -.5f;
        explodeSize.max = 0f;
        explodeStartSize.constantMin = explodeSize.min;
        explodeStartSize.constantMax = explodeSize.max;
        explodeMainModule.startSize = explodeStartSize;
        col2D = GetComponent<Collider2D>();
        col2D.enabled = true;
        for (int i = 0; i < shutters.Length; i++)
        {
            shutters[i].SetActive(i == 0);
        }
    }
    
    public bool TakeDamage()
    {
        if (!isOverDamageCooldown) return false;
        
		lastDamageTime = Time.time;

        Break();
        
        // Break has already incremented activeShutter, so with three shutters the first two hits
        // return true and the third returns false.
        return activeShutter <= shutters.Length - 1;
	}

    public void Break()
    {
        explodeStartSize = explodeMainModule.startSize;
        explodeSize.min += growthFactor;
        explodeSize.max += growthFactor;
        explodeStartSize.constantMin = explodeSize.min;
        explodeStartSize.constantMax = explodeSize.max;
        explodeMainModule.startSize = explodeStartSize;
        activeShutter ++;
        explodeMainModule.startSize = explodeStartSize;
        explode.Play();
        audioSource.volume = 1f;
        audioSource.pitch = Random.Range(1f, 1.3f);
        // One clip is needed per shutter, because the clip index is the break count minus one.
        audioSource.PlayOneShot(hits[activeShutter-1]);
        StartCoroutine (PlayDebris ());
        if(activeShutter >= shutters.Length) col2D.enabled = false;
        for (int i = 0; i < shutters.Length; i++)
        {
            // After the last break, activeShutter equals shutters.Length, so every shutter is
            // switched off.
            shutters[i].SetActive(i == activeShutter);
        }
    }

    private IEnumerator PlayDebris()
    {
        yield return new WaitForSeconds (timeBeforeDebris);
        // activeShutter is read after the delay. Breaks beyond the third keep whatever volume was
        // set last.
        if(activeShutter == 1) debrisSource.volume = .1f;
        if(activeShutter == 2) debrisSource.volume = .3f;
        if(activeShutter == 3) debrisSource.volume = .5f;
        debrisSource.pitch = Random.Range(.8f, 1.2f);
        debrisSource.PlayOneShot (debris);
    }
}
