/*
 * Every eleventh physics step, returns this collider to its starting local position and tests it
 * against non-trigger colliders on layers 9 and 12. The first overlapping collider that is not a
 * sibling, not the parent, and is enabled and active gets pushed apart by moving transforms along
 * the line between the two; at most one overlap is resolved per check.
 */
using UnityEngine;

public class ToasterOverlapDetector : MonoBehaviour
{
    int count;

    Collider2D coll2D;
    ContactFilter2D contactFilter;

    Vector3 startPosition;
    // Start is called before the first frame update
    void Start()
    {
        startPosition = transform.localPosition;
        contactFilter.useTriggers = false;
        contactFilter.useLayerMask = true;
        int mask = 1 << 9;
        mask |= 1 << 12;
        contactFilter.SetLayerMask(mask);

        coll2D = GetComponent<Collider2D>();
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        count++;
        // count reaches 11 before the check runs, so it fires on every eleventh FixedUpdate.
        if(count > 10)
        {
            transform.localPosition = startPosition;
            CheckAndCorrectOverlap();
            count = 0;
        }
    }

    Collider2D[] overlapping = new Collider2D[4];
    public void CheckAndCorrectOverlap()
    {
        // The buffer is cleared so entries left from an earlier check are not processed again.
        for(int i = 0; i < overlapping.Length; i++)
        {
            overlapping[i] = null;
        }
        int overlapCount = coll2D.OverlapCollider(contactFilter, overlapping);
        if(overlapCount == 0)
        {
            return;
        }
        for(int i = 0; i < overlapping.Length; i++)
        {
            if(overlapping[i] != null)
            {
                // Read as (same non-null parent) or (other is this object's parent), since &&
                // binds tighter than ||.
                if( overlapping[i].transform.parent == transform.parent && transform.parent != null || overlapping[i].transform == transform.parent)
                {
                    overlapping[i] = null;
                    continue;
                }
                if(!overlapping[i].enabled || !overlapping[i].gameObject.activeSelf)
                {
                    overlapping[i] = null;
                    continue;
                }
                CorrectOverlap(overlapping[i]);
                return;
            }
        }
    }

    public void CorrectOverlap(Collider2D other)
    {
        Vector3 delta = other.transform.position - transform.position;
        delta.z = 0f;
        bool isToaster = other.GetComponent<Toaster>() != null;
        // With delta (1,0) on layer 9, the other side and this parent each move 0.5 apart,
        // doubling the gap; on other layers the other object moves 1.5 away, tripling it.
        if(other.gameObject.layer == 9)
        {
            if(other.transform.parent != null && transform.parent != null)
            {
                if(isToaster)
                    other.transform.position += delta * 0.5f;
                if(!isToaster)
                    other.transform.parent.position += delta * 0.5f;
                transform.parent.position -= delta * 0.5f;
            }
        }
        else
        {
            if(transform.parent != null)
            {
                other.transform.position += delta * 1.5f;
                transform.parent.position -= delta * 0.5f;
            }
        }
    }
}
