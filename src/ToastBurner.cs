/*
 * Finds a toast lying across a short local line segment and sets its warming flag while the linked
 * slot button is pressed almost to the bottom. Each physics step first detects, then burns, so
 * BurnToast always acts on this step's result. At most one toast is warmed at a time, and a toast
 * that leaves the segment has warming cleared.
 */
using UnityEngine;

public class ToastBurner : MonoBehaviour
{
    public float raycastLength = 0.25f;
    public ToasterSlotButton button;

    Vector2 raycastPosOne = Vector2.zero;
    Vector2 raycastPosTwo = Vector2.zero;

    ContactFilter2D contactFilter = new ContactFilter2D();
    RaycastHit2D[] hitBuffer = new RaycastHit2D[2];

    Toast currentToast;
    Toast lastDetectedToast;
    Toast burningToast;

    public bool debug = false;

    void Start()
    {
        contactFilter = Physics2DExt.GetContactFilter2D(gameObject);
    }


    void FixedUpdate()
    {
        DetectToast();
        BurnToast();
    }

    void DetectToast()
    {
        // TransformPoint applies the object's position, rotation and scale, so the segment spans
        // twice raycastLength in local units, centred on the object.
        Vector2 leftPos = raycastPosOne = transform.TransformPoint(Vector2.right * -raycastLength);
        Vector2 rightPos = raycastPosTwo = transform.TransformPoint(Vector2.right * raycastLength);

        if (debug)
        {
            Debug.DrawLine(leftPos, rightPos, Color.red);
        }

        // hitBuffer holds two entries, so at most two hits are examined each step.
        int collCount = Physics2D.Raycast
            (leftPos, rightPos - leftPos, contactFilter, hitBuffer, Vector2.Distance(leftPos, rightPos));


        // Cleared first, so when nothing qualifies this step BurnToast drops the previous toast.
        currentToast = null;

        for (int i = 0; i < collCount; i++)
        {
            if (hitBuffer[i].collider != null)
            {
                // The toast seen last time is preferred and ends the search. Otherwise a later hit
                // on layer 11 overwrites an earlier one, including with null when it has no Toast.
                if (lastDetectedToast != null && hitBuffer[i].collider.gameObject == lastDetectedToast.gameObject)
                {
                    currentToast = lastDetectedToast;
                    break;
                }

                if (hitBuffer[i].collider.gameObject.layer == 11)
                {
                    currentToast = hitBuffer[i].collider.GetComponent<Toast>();
                    if (currentToast != null)
                        lastDetectedToast = currentToast;
                }

            }
        }
    }

    void BurnToast()
    {
        // On a change of target the old toast stops warming before the new one is taken, which
        // keeps warming on a single toast.
        if (burningToast != currentToast)
        {
            if (burningToast != null)
            {
                burningToast.warming = false;
            }

            burningToast = currentToast;
        }


        if (burningToast != null)
        {
            // Warming holds only while the press is at 0.95 or deeper. Releasing the button
            // switches it off on the next physics step.
            if (button.PressProgress >= 0.95f)
            {
                burningToast.warming = true;
            }
            else
            {
                burningToast.warming = false;
            }
        }
    }

}
