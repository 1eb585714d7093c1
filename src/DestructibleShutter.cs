/*
 * A breakable shutter that shows one object of shutters at a time: index 0 while intact. On damage
 * it plays the particle effect, switches to index 1 and turns its collider off. OnEnable restores
 * the intact state, so re-enabling repairs it.
 */
using UnityEngine;
using UnityEngine.Events;

public class DestructibleShutter : MonoBehaviour, IDamageable {

    public GameObject[] shutters;
    
    [HideInNormalInspector]
    public int shutterToActive;

    private Collider2D col;

    public ParticleSystem explode;

    public UnityAction OnExplode;

	// Use this for initialization
	void OnEnable () {
        col = GetComponent<Collider2D>();
        col.enabled = true;
        shutterToActive = 0;

        OnExplode += Explode;
    }
	
	// Update is called once per frame
	void Update () {

        // This is rewritten every frame, so shutterToActive alone decides which shutter shows.
        for (int i = 0; i < shutters.Length; i++)
        {
            if (i == shutterToActive)
            {
                shutters[i].SetActive(true);
            }
            else
            {
                shutters[i].SetActive(false);
            }
        }
        
	}

    void OnDisable()
    {
        OnExplode -= Explode;
    }

    #region IDamageable implementation

    public bool TakeDamage()
    {
        Explode();
        // Reports damage as taken on every call, even when already broken.
        return true;
    }

    void Explode()
    {
        explode.Play();
        shutterToActive = 1;
        col.enabled = false;
    }

    #endregion
}
