/*
 * A security AI toaster that chases hooligan. It stays static at its Awake position until
 * TopLargage. Then each frame it picks a direction toward hooligan, or None when
 * GetOrientation().y is under 0.6. Whenever that choice changes, it releases both slots and starts
 * a new press loop: LeftSlot and RightSlot tap one slot quickly, and TwoSlots presses both
 * together.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ToasterSecurityIA : ToasterBase {

    #region Variables

    private Vector3 startPos;

    [Header("Target")]

    public Transform hooligan;

    private SecurityDirection direction;
    private SecurityDirection lastDirection = SecurityDirection.Left;

    private enum SecurityDirection
    {
        Left = -1,
        None = 0,
        Right = 1
    }

    bool firstFrame = true;
    #endregion

    protected override void Awake()
    {
        base.Awake();

        // Captured once, so every OnEnable returns the toaster to the same place.
        startPos = transform.position;
    }

    void OnEnable()
    {
        transform.position = startPos;
        transform.rotation = Quaternion.identity;
        rb2d.bodyType = RigidbodyType2D.Static;
        direction = SecurityDirection.None;
        lastDirection = SecurityDirection.Left;

        // firstFrame forces a loop to start on the first active frame even when direction already
        // equals lastDirection.
        firstFrame = true;
    }

    public void TopLargage()
    {
        rb2d.bodyType = RigidbodyType2D.Dynamic;

        rb2d.AddTorque(Random.Range(-50, 50));
    }

    void Update()
    {
        if(rb2d.bodyType == RigidbodyType2D.Static)
        {
            return;
        }

        // A toaster right of the hooligan picks Left and one left of it picks Right; equal x picks
        // Right.
        direction = transform.position.x > hooligan.position.x ? SecurityDirection.Left : SecurityDirection.Right;

        if(GetOrientation().y < 0.6f)
        {
            direction = SecurityDirection.None;
        }

        if (lastDirection != direction || firstFrame)
        {
            // StopAllCoroutines can leave slots pressed mid-loop, so both are released before the
            // new loop.
            StopCurrentDirection();
            switch (direction)
            {
                case SecurityDirection.Left:
                    StartCoroutine(LeftSlot());
                    break;
                case SecurityDirection.Right:
                    StartCoroutine(RightSlot());
                    break;
                case SecurityDirection.None:
                    StartCoroutine(TwoSlots());
                    break;
            }

            lastDirection = direction;

            firstFrame = false;
        }
    }

    IEnumerator TwoSlots()
    {
        // Waits 0.8 to 1 s, holds both slots 0.6 s, then repeats.
        yield return new WaitForSeconds(Random.Range(0.8f, 1f));

        leftSlot.Press();
        rightSlot.Press();

        yield return new WaitForSeconds(0.6f);

        leftSlot.Release();
        rightSlot.Release();

        StartCoroutine(TwoSlots());
    }

    IEnumerator LeftSlot()
    {
        // Tap loop: wait 0.1 to 0.25 s, hold 0.1 to 0.4 s, then restart.
        yield return new WaitForSeconds(Random.Range(0.1f, 0.25f));

        leftSlot.Press();

        yield return new WaitForSeconds(Random.Range(0.1f, 0.4f));

        leftSlot.Release();

        StartCoroutine(LeftSlot());
    }

    IEnumerator RightSlot()
    {
        yield return new WaitForSeconds(Random.Range(0.1f, 0.25f));

        rightSlot.Press();

        yield return new WaitForSeconds(Random.Range(0.1f, 0.4f));

        rightSlot.Release();

        StartCoroutine(RightSlot());
    }

    void StopCurrentDirection()
    {
        StopAllCoroutines();
        leftSlot.Release();
        rightSlot.Release();
    }

    public override bool Grounded()
    {
        // Below y -2.1 the toaster counts as grounded whatever the base check says.
        if (transform.position.y < -2.1f)
        {
            return true;
        }

        return base.Grounded();
    }


    public override float GetFilledFactor()
    {
        return 0f;
    }

    
}
