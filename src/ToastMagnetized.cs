/*
 * Steers a moving toast toward a nearby magnet. Each physics step it collects magnets within range
 * and inside a cone around the velocity, picks the nearest one that can accept the toast, and
 * bends the velocity toward it more strongly the closer it is. It also nudges a fast toast
 * sideways toward the ejector that last launched it when the two are almost aligned horizontally.
 */
using System.Linq.Expressions;
using UnityEngine;

[RequireComponent(typeof(Toast), typeof(Rigidbody2D))]
public class ToastMagnetized : MonoBehaviour {

    [Header("Magnet Checking")]
    public float minSpeedToCheck = 2f;
    public float checkRange = 7f;
    public int checkDegreesAngle = 40;

    [Header("Magnets")]
    public float deflectStrength = 12f;

    public ToastMagnet currMagnet { get; private set; }

    /// <summary>
    /// Reused every step to avoid allocating; entries past magnetCount are stale and must be
    /// ignored.
    /// </summary>
    private ToastMagnet[] magnetsBuffer = new ToastMagnet[16];

    Toast toast;
    Vector2 currPos;
    Rigidbody2D rb2d;
    bool lastFallProofValue;
    int magnetCount;


    public bool movingMagnets = true;

    [Header("Debug")]
    public bool debug;

    public bool useFakeVelocity;
    [Range(0, 360)]
    public float fakeVelocityAngle;
    public float fakeVelocityMagnitude;

    Vector2 toasterDistance;

    private void Reset() {
        GetDepencies();
    }

    private void Start() {
        currPos = transform.position;
        GetDepencies();
        toast.Magnetized = this;
    }


    void GetDepencies() {
        toast = gameObject.GrabComponentIfNull(toast);
        rb2d = gameObject.GrabComponentIfNull(rb2d);
    }

    /// <summary>
    /// The position must be refreshed before choosing a magnet, because both the range check and
    /// the deflection read currPos.
    /// </summary>
    void FixedUpdate() {
        currPos = rb2d.position;
        currMagnet = GetBestMagnet();
        CheckAndDeflect();

        HandleEjectStiffness();
    }

    void HandleEjectStiffness() {
        if(toast.lastEjector == null) {
            return;
        }

        if(rb2d.velocity.magnitude < 2f) {
            return;
        }

        toasterDistance = toast.lastEjector.transform.position - transform.position;

        if(Mathf.Abs(toasterDistance.x) > 0.1f) {
            return;
        }

        // Example: ejector 0.08 to the right and toaster near vertical adds 0.04 to the x velocity
        // each step, pulling the toast back over the slot.
        if(Mathf.Abs(toast.lastEjector.slot.toaster.GetOrientation().x) < 0.2) {
            rb2d.velocity = new Vector2(rb2d.velocity.x + (toasterDistance.x * 0.5f), rb2d.velocity.y);
        }
                

        
    }

    void CheckMagnetsInView() {
        magnetCount = 0;
        if (rb2d.velocity.magnitude > 1f) {
            for (int i = 0; i < ToastMagnet.Current.Count; i++) {


                if(Vector2.Distance(currPos, ToastMagnet.Current[i].transform.position) < checkRange) {
                    Vector2 dir = rb2d.velocity.normalized;
                    Vector2 pointDir = (Vector2)ToastMagnet.Current[i].transform.position - currPos;

                    // The cone is split in half on each side of the velocity, so 40 degrees means
                    // 20 degrees either way.
                    if(Vector2.Angle(dir, pointDir) < checkDegreesAngle * 0.5) {
                        magnetsBuffer[magnetCount] = ToastMagnet.Current[i];
                        magnetCount++;
                    }
                }
            }
        }
    }

    ToastMagnet GetBestMagnet() {
        CheckMagnetsInView();


        if (magnetCount == 0) {
            return null;
        }

        int bestIndex = -1;
        float bestDist = -1f;

        for(int i = 0; i < magnetCount; i++) {
            if(magnetsBuffer[i].slot != null) {
                if (toast.rb2D.velocity.magnitude > 1f) {
                    // A moving toast is only accepted when it travels against the magnet's up
                    // axis, at more than 120 degrees from it, so it must be coming down into the
                    // slot.
                    if (Vector2.Dot(magnetsBuffer[i].transform.up.normalized, toast.rb2D.velocity.normalized) > -0.5f) {
                        continue;
                    }
                }
                
                // A slot whose ejector already holds something is skipped.
                if(magnetsBuffer[i].slot.ejector.hasObject) {
                    continue;
                }
            }

            // If only one magnet. Can't compare distances, not clever enough.
            if (magnetCount == 1) { return magnetsBuffer[0]; }

            // With a single candidate, that magnet is returned once it passes the filters above;
            // otherwise the nearest surviving magnet wins, and null comes back if all were
            // skipped.
            float currDist = Vector2.Distance(currPos, magnetsBuffer[i].transform.position);
            
            if(bestDist == -1f || currDist < bestDist) {
                bestDist = currDist;
                bestIndex = i;
            }
        }

        if(bestIndex >= 0) {
            return magnetsBuffer[bestIndex];
        }

        return null;
    }

    void CheckAndDeflect() {
        if(currMagnet == null) {
            return;
        }

        if (currMagnet.Active) {            
            float dist = Vector2.Distance(currPos, currMagnet.transform.position);
            // Strength falls linearly with distance: with a range of 7, a magnet 3.5 away gives
            // 0.5, and one at 7 or more gives 0.
            float stren = 1f - Mathf.Clamp(dist / checkRange, 0f, 1f);
            Vector2 deflectWay = rb2d.DeflectTowardPoint(currMagnet.transform.position, deflectStrength * Time.deltaTime * stren);
            
            if(debug) {
                Debug.DrawLine(currPos, (deflectWay * 10f) + currPos, Color.red);
            }
        }
    }
}
