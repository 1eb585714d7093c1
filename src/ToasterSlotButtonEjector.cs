/*
 * Ejects whatever rigidbodies overlap this slot's collider, with an impulse that grows with the
 * release force and scales with mass. Detection runs every physics step and again right before
 * Eject and BlockObjects, so each acts on current contents. The slot property links back to the
 * button, which sets it in SetBaseValues, and the toaster's orientation decides whether to eject
 * and in which direction. The last ejected toast is given a reference to this ejector.
 */
using System.Collections.Generic;
using UnityEngine;



public class ToasterSlotButtonEjector : MonoBehaviour, ISlotReleaseAction
{
	[Header("Eject Force")]
	public MinMax ejectForce = new MinMax(2, 25);

	Collider2D[] collBuffer = new Collider2D[3];
	public List<Rigidbody2D> detectedObjects = new List<Rigidbody2D>();

	Collider2D coll2D;
	public bool hasObject { get { return detectedObjects.Count > 0; } }
	public ToasterSlotButton slot { get;  set; }

	public float topEjectZone = 0.6f;
	public float topToastEjectForce = 0.3f;
    public float topToastEjectForceLocal = 0.3f;
	ContactFilter2D contactFilter;

	public AnimationCurve ejectForceCurve;

    Vector2 forceDirection = new Vector2(0f, 1f);

    public Vector2 EjectDirection { get { return forceDirection; } }
    public bool alwaysThrowUpward { get; set; }

	private Toast lastToast = null;

	void Awake()
	{
		alwaysThrowUpward = true;

        coll2D = GetComponent<Collider2D>();

		contactFilter.useTriggers = true;
		// Contacts are limited to layers that collide with this object's layer, triggers included.
		contactFilter.SetLayerMask(Physics2D.GetLayerCollisionMask(gameObject.layer));
		contactFilter.useLayerMask = true;
	}

	void FixedUpdate()
	{
		DetectRigidbodies ();
	}

	public Collider2D[] DetectColliders()
	{

		// The buffer is cleared first so entries left from an earlier overlap are not read as
		// hits; at most three colliders fit.
		for(int i = 0; i < collBuffer.Length; i++)
		{

			collBuffer[i] = null;
		}

		coll2D.OverlapCollider (contactFilter, collBuffer);

		return collBuffer;
	}

	public List<Rigidbody2D> DetectRigidbodies()
	{
		
		// detectedObjects is rebuilt on every call, so hasObject always describes the latest
		// detection.
		detectedObjects.Clear ();

		DetectColliders ();

		foreach(Collider2D coll in collBuffer)
		{

			if (coll == null) {
				continue;
			}

			Rigidbody2D rb2d = coll.attachedRigidbody;

			if (rb2d != null) 
			{
				detectedObjects.Add (rb2d);
			}
		}

		return detectedObjects;
	}

	public void Eject(Rigidbody2D rb2d, float inputForce)
	{
        // Nothing is ejected while the toaster is tipped, its orientation y below 0.75, unless
        // alwaysThrowUpward is off.
        if (slot.toaster.GetOrientation().y < 0.75f && alwaysThrowUpward)
            return;

        float force = ejectForceCurve.Evaluate(inputForce);

        force = MinMaxExt.Lerp(ejectForce, inputForce) * rb2d.mass;

        forceDirection = GetForceDirection();


        rb2d.AddForce (forceDirection * force, ForceMode2D.Impulse);
        rb2d.angularVelocity *= 0.1f;

		// When the toaster is close to vertical, horizontal drift is cut to a tenth so the object
		// rises nearly straight.
		if (Mathf.Abs(slot.toaster.GetOrientation().x) < 0.25f && alwaysThrowUpward)
		{
			var newVelocity = rb2d.velocity;

			newVelocity.x *= 0.1f;

			rb2d.velocity = newVelocity;
		}

		// Only the most recently ejected toast keeps this ejector as lastEjector; the previous one
		// is unlinked first.
		if(lastToast != null)
			lastToast.lastEjector = null;

        lastToast = rb2d.gameObject.GetComponent<Toast>();

		if(lastToast != null)
			lastToast.lastEjector = this;

    }

	public void Eject(float inputForce)
	{
		// Squaring makes weak inputs much gentler: 0.5 becomes 0.25.
		inputForce = inputForce * inputForce;

        DetectRigidbodies ();

        foreach(Rigidbody2D rb2d in detectedObjects)
		{

			Eject (rb2d, inputForce);
		}


	}

    public void OnSlotRelease(ToasterSlotButton slotButton, float force)
    {
        Eject(force);
    }


    Vector2 GetForceDirection()
    {
        Vector2 forceDir = slot.toaster.GetOrientation();


        if (alwaysThrowUpward)
        {
            // Nearly upright throws go straight up. Otherwise the result is half way to up:
            // orientation (0.6, 0.8) gives (0.3, 0.9), which is not normalised.
            if (forceDir.y > 0.95f)
            {
                forceDir = Vector2.up;
            }
            else
            {
                forceDir = Vector2.Lerp(forceDir, Vector2.up, 0.5f);
            }
        }

        return forceDir;
    }


	public void BlockObjects()
	{
        DetectRigidbodies();

        foreach (Rigidbody2D rb2d in detectedObjects)
        {
            // With no toaster the objects are stopped instead.
            rb2d.velocity = slot.toaster != null ? slot.toaster.rb2d.velocity : Vector2.zero;
        }

    }


}
