/*
 * A damageable slab that swaps which wood-slab visual is shown as it takes hits. On the third
 * accepted hit it hides every visual and disables its collider. Hits arriving within minDamageRate
 * of the last accepted hit are ignored. Each accepted hit plays the explosion and smoke particles,
 * plays a sound at a random pitch, and grows the explosion start size by growthFactor. OnEnable
 * resets the hit count, the visual, the collider and the particle size so the slab can be reused.
 */
using UnityEngine;

public class BreakingSlab : MonoBehaviour, IFragileDamageable
{
    [Header("WoodSlabs")]
    public GameObject[] woodSlabs;
    public Collider2D col2D;
    public float minDamageRate = .2f;

    [Header("Particle")]
    public ParticleSystem explode;
    [HideInNormalInspector] public ParticleSystem smoke;
    public MinMax newExplodeSize;
    public float growthFactor;
    ParticleSystem.MainModule explodeMainModule;
    [HideInNormalInspector]   public ParticleSystem.MinMaxCurve explodeSize;

    private int nbTouch;    

    [Header("Audio")]
    public AudioSource audioSource;
    public AudioClip audioClip;

    private float lastDamageTime = float.MinValue;
    private bool isOverDamageCooldown => (Time.time - lastDamageTime) > minDamageRate;

    private void OnEnable() 
    {
        smoke = explode.GetComponentInChildren<ParticleSystem>();
        nbTouch = 0;
        ActiveWoodSlab(nbTouch);
        col2D.enabled = true;
        explodeMainModule = explode.main;
        explodeSize = explodeMainModule.startSize;
        newExplodeSize.min = -.5f;
        newExplodeSize.max = 0f;
        explodeSize.constantMin = newExplodeSize.min;
        explodeSize.constantMax = newExplodeSize.max;
        explodeMainModule.startSize = explodeSize;

    }
    
    public bool TakeDamage()
    {
        if (!isOverDamageCooldown) return false;
        
		// This time stamp is recorded before any effects play, so a second contact within
		// minDamageRate returns false without counting.
		lastDamageTime = Time.time;

        nbTouch += 1;

        PlayParticles();
        PlaySound();
        ChangeSizeParticles();
        
        CheckSlabState();
        
        // Returns true once the collider is off, which happens from the third accepted hit onward.
        return !col2D.enabled;
	}

    /// <summary>
    /// Check l'état des woodslabs 
    /// </summary>
    private void CheckSlabState()
    {
        // Random.Range with int bounds excludes the upper bound. Hit one therefore shows index 1
        // or 2, and hit two shows index 3 or 4, so woodSlabs needs at least five entries. Hits
        // after the third change no visual.
        if(nbTouch == 1)
        {
            ActiveWoodSlab(Random.Range(1,3));
            return;
        }
        
        if(nbTouch == 2)
        {
            ActiveWoodSlab(Random.Range(3,5));
            return;
        }
        
        if(nbTouch == 3)
        {
            DesactiveWoodSlab();
            return;
        }
    }

    /// <summary>
    /// Active une woodslab à partir de l'index passer en paramètre
    /// </summary>
    /// <param name="_nbTouch"></param>
    private void ActiveWoodSlab(int _nbTouch)
    {
        // Every visual is hidden first, so exactly one is left shown.
        for (int i = 0; i < woodSlabs.Length; i++)
        {
            woodSlabs[i].SetActive(false);
        }

        woodSlabs[_nbTouch].SetActive(true);
    }

    /// <summary>
    /// Desactive toutes les wood slabs.
    /// </summary>
    private void DesactiveWoodSlab()
    {
        for(int i = 0; i < woodSlabs.Length; i++)
        {
            woodSlabs[i].SetActive(false);
        }
        col2D.enabled = false;
    }

    /// <summary>
    /// Joue les particles.
    /// </summary>
    private void PlayParticles()
    {
        explode.Play();
        smoke.Play();
    }

    /// <summary>
    /// Joue le son du toast.
    /// </summary>
    private void PlaySound()
    {
        audioSource.pitch = Random.Range(1f, 1.4f);
        audioSource.PlayOneShot(audioClip);
    }

    /// <summary>
    /// Change la taille des particles.
    /// </summary>
    private void ChangeSizeParticles()
    {
        // Both bounds shift by growthFactor on each hit. For example, starting from -0.5..0 with a
        // factor of 0.2, two hits give -0.1..0.4.
        explodeSize = explodeMainModule.startSize;
        newExplodeSize.min += growthFactor;
        newExplodeSize.max += growthFactor;
        explodeSize.constantMin = newExplodeSize.min;
        explodeSize.constantMax = newExplodeSize.max;
        explodeMainModule.startSize = explodeSize;
    }
}
