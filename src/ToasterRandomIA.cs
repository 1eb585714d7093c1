/*
 * An AI toaster that waits static at startPos with trigger colliders. TopLargage makes it dynamic
 * with a random spin. Once isTrigger is cleared, which EnableColliderIA does when the toaster
 * leaves that gate, its colliders turn solid and it starts pressing both slots at random.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ToasterRandomIA : ToasterBase {

    [Header("Random IA")]    
    public Vector3 startPos;

    [HideInInspector]
    public bool isTrigger = true;

    bool alreadyStartWiggling;

    void OnEnable()
    {
        transform.position = startPos;
        transform.rotation = Quaternion.identity;
        rb2d.bodyType = RigidbodyType2D.Static;
        isTrigger = true;

        alreadyStartWiggling = false;
    }

    private void Update()
    {
        // Colliders follow isTrigger every frame, so setting the flag is enough to switch them.
        foreach (Collider2D c in colliders)
        {
            c.isTrigger = isTrigger;
        }

        if(!isTrigger && !alreadyStartWiggling)
        {
            StartWiggle();
        }
    }

    public void TopLargage()
    {
        rb2d.bodyType = RigidbodyType2D.Dynamic;

        // Integer Random.Range gives a torque from -50 to 49.
        rb2d.AddTorque(Random.Range(-50, 50));
    }

    void StartWiggle()
    {
        alreadyStartWiggling = true;
        StartCoroutine(LeftSlotTimer());
        StartCoroutine(RightSlotTimer());
    }

    /// <summary>
    /// Loops for good: wait 0.1 to 0.25 s, hold 0.2 to 0.9 s, then start again; the right slot runs
    /// its own loop in parallel.
    /// </summary>
    IEnumerator LeftSlotTimer()
    {
        yield return new WaitForSeconds(Random.Range(0.1f, 0.25f));

        leftSlot.Press();

        yield return new WaitForSeconds(Random.Range(0.2f, 0.9f));

        leftSlot.Release();

        StartCoroutine(LeftSlotTimer());
    }

    IEnumerator RightSlotTimer()
    {
        yield return new WaitForSeconds(Random.Range(0.1f, 0.25f));

        rightSlot.Press();

        yield return new WaitForSeconds(Random.Range(0.2f, 0.9f));

        rightSlot.Release();

        StartCoroutine(RightSlotTimer());
    }

    public override float GetFilledFactor()
    {
        return 0f;
    }
}
