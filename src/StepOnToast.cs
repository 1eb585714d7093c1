/*
 * Presses a toast only when a GroundCheck collision comes within 0.2 seconds of a bump and the
 * toaster is near upright. OnBump opens that window and OnCollide tests it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

[RequireComponent(typeof(GroundCheck))]
public class StepOnToast : MonoBehaviour
{
    GroundCheck groundCheck;

    bool bumped;
    public Transform toaster;

    void OnEnable()
    {
        groundCheck = gameObject.GrabComponentIfNull(groundCheck);

        // Handlers are removed again in OnDisable, so a disabled object ignores GroundCheck
        // events.
        groundCheck.OnCollide += CrushToast;
        groundCheck.OnBump += BumpFromGround;
    }

    void OnDisable()
    {
        groundCheck = gameObject.GrabComponentIfNull(groundCheck);

        groundCheck.OnCollide -= CrushToast;
        groundCheck.OnBump -= BumpFromGround;
    }

    void BumpFromGround()
    {
        bumped = true;

        // Restarting the coroutine means each new bump resets the window to a full 0.2 seconds.
        StopAllCoroutines();
        StartCoroutine(BumpCoolDown());
    }

    IEnumerator BumpCoolDown()
    {
        yield return new WaitForSeconds(0.2f);

        bumped = false;
    }

    void CrushToast(GameObject target)
    {
        if (bumped)
        {
            // DeltaAngle maps the z angle into -180..180, so 350 degrees reads as -10 and counts
            // as upright.
            if (MathExt.IsBetween(Mathf.DeltaAngle(0f, toaster.rotation.eulerAngles.z), -35, 35))
            {
                Toast toast = target.GetComponent<Toast>();

                if (toast != null)
                {
                    
                    toast.ApplyPressure();
                }
            }
        }

    }
}
