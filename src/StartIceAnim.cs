/*
 * Animates the ice on the shared iceMat. _IceProgress is written every frame and held at 0 until
 * StartFrozenFloor plays the sound and sparkles. It then rises 0.75 per second and reaches 1 in
 * about 1.33 s.
 */
using UnityEngine;

public class StartIceAnim : MonoBehaviour {

    public Material iceMat;
    
    private float progress;

    bool startFrozen;

    [Space]
    public ParticleSystem sparkles;

    [Header("Audio")]
    public AudioSource audioSource;
    public AudioClip frozenAppear;

    // Use this for initialization
    void Start () {
        // The value read from the material is overwritten at once, so the floor starts unfrozen.
        progress = iceMat.GetFloat("_IceProgress");
        progress = 0f;

        sparkles.Stop();
    }

    private void OnEnable()
    {
        startFrozen = false;
        progress = 0f;
    }

    // Update is called once per frame
    void Update () {
		if(startFrozen && progress < 1f)
        {
            progress += Time.deltaTime*0.75f;
        }

        iceMat.SetFloat("_IceProgress", progress);
	}

    public void StartFrozenFloor()
    {
        audioSource.PlayOneShot(frozenAppear);
        
        startFrozen = true;
        
        sparkles.Play();
    }
}
