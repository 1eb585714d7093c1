/*
 * Each frame chooses the nearest abandoned toast within reach of the toaster's center of mass,
 * highlights it and shows an input hint following it; the main action teleports that toast into a
 * free slot. Highlighting stops while a menu is open with hideInMenus set or while the static
 * Enabled flag is off, and no toast is offered when both slot ejectors hold an object. A chosen
 * toast is kept for up to half a second while it stays abandoned within the larger looseRange.
 */
using UnityEngine;

[RequireComponent(typeof(Toaster))]
public class ToasterPickUpToast : MonoBehaviour, IHasMainAction
{
	public static bool Enabled = true;

	Toaster toaster;

	Toast highlightedToast;

	Vector2 delta;
	Toast currToast;
	int nearest;
	float minDistance;
	float keepTimer;
	public float range = 3f;
	public float looseRange = 3.25f;

	public FloatingInputHint hint;

	public bool hideInMenus = true;

	public bool debug = false;
	void Start()
	{
		toaster = GetComponent<Toaster>();
		hint.UpdateIcon(toaster.playerConfig.playerID, MyInputs.Action);
	}

	void OnDisable()
	{
		if(highlightedToast != null)
		{
			StopHighlight();
		}
	}

	// Update is called once per frame
	void Update()
    {
		// Read as (menu open and hideInMenus) or not Enabled.
		if(Menu.Current != null && hideInMenus || !Enabled)
		{
			if(highlightedToast != null)
			{
				StopHighlight();
			}
            return;
        }
        TryHighlightBestToast();
    }

	public void MainAction()
	{
		PickUpToast();
	}
    public void PickUpToast()
    {
		if(highlightedToast != null)
		{
			ToasterSlotButton slot = null;
			// The slot on the toast's side is tried first, then the other; if both hold an object
			// nothing happens.
			if(highlightedToast.transform.position.x > transform.position.x)
			{
				if(!toaster.rightSlot.ejector.hasObject)
				{
					slot = toaster.rightSlot;
				}
				else if(!toaster.leftSlot.ejector.hasObject)
				{
					slot = toaster.leftSlot;
				}
			}
			else
			{
				if(!toaster.leftSlot.ejector.hasObject)
				{
					slot = toaster.leftSlot;
				}
				else if(!toaster.rightSlot.ejector.hasObject)
				{
					slot = toaster.rightSlot;
				}
			}

			if(slot == null)
			{
				return;
			}
			highlightedToast.Teleport(slot.toastSpawnAnchor.position, transform.localRotation);
			highlightedToast.OnPickUp();

			highlightedToast = null;
			hint.gameObject.SetActive(false);
		}
    }

	public void StopHighlight()
	{
		highlightedToast.SetHighlight(false);
		highlightedToast = null;
		hint.gameObject.SetActive(false);
	}

    void TryHighlightBestToast()
    {
		currToast = GetBestToast();

		// The previous toast loses its highlight only when the choice changed.
		if(currToast != highlightedToast && highlightedToast != null)
		{
			highlightedToast.SetHighlight(false);
		}
        if(currToast != null)
        {
            HighlightToast(currToast);
        }
        else{
            hint.gameObject.SetActive(false);
        }
        highlightedToast = currToast;
    }
    void HighlightToast(Toast currToast)
    {
        currToast.SetHighlight(true);
        hint.StartFollow(new Transform[]{currToast.transform, transform});
		hint.gameObject.SetActive(true);
    }

	bool IsToastInRange(Toast toast)
	{
		// Both range checks write the shared delta field; range scales with
		// VariantModifiers.CurrentScale, so 3 at scale 2 reaches 6 units.
		delta = (Vector2)toast.transform.position - (Vector2)transform.TransformPoint(toaster.rb2d.centerOfMass);
		return delta.magnitude < range * VariantModifiers.CurrentScale;
	}

	bool IsToastInLooseRange(Toast toast)
	{
		delta = (Vector2)toast.transform.position - (Vector2)transform.TransformPoint(toaster.rb2d.centerOfMass);
		return delta.magnitude < looseRange * VariantModifiers.CurrentScale;
	}

	Toast GetBestToast()
	{
		if(toaster.leftSlot.ejector.hasObject && toaster.rightSlot.ejector.hasObject)
		{
			return null;
		}
		// currToast still holds last frame's choice; after 0.5 seconds of accumulated time, or
		// once it stops qualifying, the timer resets and a full search runs.
		if(currToast != null && keepTimer < 0.5f)
		{
			keepTimer += Time.deltaTime;
			if(IsToastInLooseRange(currToast) && currToast.isAbandonned)
			{
				return currToast;
			}
		}
		keepTimer = 0f;

		if(Toast.AbandonnedToasts.Count <= 0)
		{
			return null;
		}

		nearest = -1;
		minDistance = 0f;
		for(int i = 0; i < Toast.AbandonnedToasts.Count; i++)
		{
			if(Toast.AbandonnedToasts[i] != null)
			{
				if(IsToastInRange(Toast.AbandonnedToasts[i]))
				{
					// Toasts magnetized to one of this toaster's own slots are skipped.
					if(Toast.AbandonnedToasts[i].Magnetized.currMagnet != null && Toast.AbandonnedToasts[i].Magnetized.currMagnet.slot != null && Toast.AbandonnedToasts[i].Magnetized.currMagnet.slot.toaster == toaster)
					{
						continue;
					}

					// While the toaster is mostly upright and a toast above it moves faster than 1
					// unit per second, toasts it last ejected itself are skipped, as are toasts
					// moving steeply (|dir.y| above 0.75) within 0.8 units horizontally.
					if(Toast.AbandonnedToasts[i].rb2D.velocity.magnitude > 1f && transform.up.y > 0.75f && Toast.AbandonnedToasts[i].transform.position.y > transform.position.y)
					{
						if(Toast.AbandonnedToasts[i].lastEjector != null && Toast.AbandonnedToasts[i].lastEjector.slot.toaster == toaster)
						{
							continue;
						}
						Vector2 dir = Toast.AbandonnedToasts[i].rb2D.velocity.normalized;
						float diff = Mathf.Abs(Toast.AbandonnedToasts[i].transform.position.x - transform.position.x);
						if(Mathf.Abs(dir.y) > 0.75f && diff < 0.8f)
						{
							continue;
						}
					}
			
					// With a single abandoned toast, i is 0 here, so that toast is returned once
					// it passes the checks.
					if(Toast.AbandonnedToasts.Count == 1)
					{
						return Toast.AbandonnedToasts[0];
					}
				
					float dist = (Toast.AbandonnedToasts[i].transform.position - transform.TransformPoint(toaster.rb2d.centerOfMass)).magnitude;
					// nearest == -1 accepts the first candidate, since minDistance starts at 0.
					if(dist < minDistance || nearest == -1)
					{
						minDistance = dist;
						nearest = i;
					}
				}
			}
		}
		if(nearest >= 0)
		{
			return Toast.AbandonnedToasts[nearest];
		}
		return null;
	}
}
