/*
 * Runs in edit mode too and holds the slab's local Y at posY every frame. While doingEjection is
 * true, it also pins X and Z to their Start values and pushes every Rigidbody2D touching the slab
 * upward each frame, capping their speed at 60. Collision enter and exit events keep the list of
 * touching bodies up to date. Eject plays the attached Animation, and PlayEjectSFX gives its clip
 * a pitch between 0.9 and 1.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class SlabTrapped : MonoBehaviour
{
    [Header("Anim")]
    public bool doingEjection;
    Animation ejectAnim;
    float startPosX;
    public float posY;
    float startPosZ;
    public Wiggle wiggle;



    [Header("Eject")]
    public List<Rigidbody2D> physcsObjectsInSlab;
    public float ejectForce;


    [Header("SFX")]
    public AudioSource audioSource;
    public AudioClip ejectSFX, returnSFX;

    private void OnEnable()
    {
        ejectAnim = GetComponent<Animation>();
        ejectAnim.Stop();
        // Every enable resets posY to this value, overriding any value set in the inspector.
        posY = -5.560839f;
        wiggle.enabled = false;
    }

    private void Start()
    {
        startPosX = transform.localPosition.x;
        startPosZ = transform.localPosition.z;
    }

    private void Update()
    {
        // Only Y is forced from posY here. X and Z keep their current values unless doingEjection
        // pins them below.
        transform.localPosition = new Vector3(transform.localPosition.x, posY, transform.localPosition.z);


        if (doingEjection)
        {
            transform.localPosition = new Vector3(startPosX, posY, startPosZ);
            foreach (var physcsObject in physcsObjectsInSlab)
            {
                // An impulse is applied every frame while ejecting, so the total push grows with
                // the number of frames. The clamp then keeps each body's speed between 0 and 60.
                physcsObject.AddForce(Vector2.up * ejectForce, ForceMode2D.Impulse);
                physcsObject.ClampVelocityMagnitude(0, 60f);
            }
        }       
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        // Every collision adds an entry, and each exit removes one matching entry, so a body that
        // enters twice is listed twice.
        physcsObjectsInSlab.Add(other.transform.GetComponent<Rigidbody2D>());
    }

    private void OnCollisionExit2D(Collision2D other)
    {
        physcsObjectsInSlab.Remove(other.transform.GetComponent<Rigidbody2D>());
    }

    public void Eject()
    {
        ejectAnim.Play();
    }

    public void PlayEjectSFX()
    {
        // The pitch is randomised just before the one-shot and left at that value, so
        // PlayReturnSFX plays at it too.
        audioSource.pitch = Random.Range(0.9f, 1f);
        audioSource.PlayOneShot(ejectSFX);
    }

    public void PlayReturnSFX()
    {
        audioSource.PlayOneShot(returnSFX);
    }
}
