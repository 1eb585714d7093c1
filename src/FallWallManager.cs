/*
 * Waits until any 2D toast moves more than 0.5 units from where it was at Start. It then releases
 * the 3D toasts from kinematic once and gives each an impulse. Toasts are paired by index across
 * the three arrays, and re-enabling the component re-arms the check.
 */
using System.Collections.Generic;
using UnityEngine;

public class FallWallManager : MonoBehaviour
{
    public Rigidbody2D[] toasts2D;
    public Rigidbody[] toasts3DL;
    public Rigidbody[] toasts3DR;

    [Space]
    public MinMax forceMultiplier;
    bool done;

    [Space]
    public List<Vector3> startPos;

    private void OnEnable()
    {
        done = false;
    }

    void Start()
    {
        for (int i = 0; i < toasts2D.Length; i++)
        {
            startPos.Add(toasts2D[i].transform.position);
        }
    }

    void Update()
    {
        if (done == true) { return; }

        for (int i = 0; i < toasts2D.Length; i++)
        {
            if(Vector3.Distance(toasts2D[i].transform.position, startPos[i]) > 0.5f)
            {
                done = true;
                for (int j = 0; j < toasts3DL.Length; j++)
                {
                    toasts3DL[j].isKinematic = false;
                    toasts3DR[j].isKinematic = false;
                    // The two negations cancel and the vector products keep only x: a 2D toast
                    // moving at (3, -2) with a multiplier of 2 gives an impulse of (6, 0, 0).
                    toasts3DL[j].AddForce((Vector3.right * -toasts2D[j].velocity * -forceMultiplier.GetRandomValue()), ForceMode.Impulse);
                    toasts3DR[j].AddForce((Vector3.right * -toasts2D[j].velocity * -forceMultiplier.GetRandomValue()), ForceMode.Impulse);
                }
                break;
            }
        }
    }
}
