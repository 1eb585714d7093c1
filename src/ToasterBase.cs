using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Body, slots and actions shared by the players' toasters and the bots. Each slot hands its
/// release to this toaster, which passes it on to every action in slotReleaseActions.
/// </summary>
public class ToasterBase : MonoBehaviour, IHideable, ITeleportable, ISlotReleaseAction
{
	[HideInInspector]
	public Rigidbody2D rb2d;
	public Collider2D[] colliders;

	[Header("Slots")]
	public ToasterSlotButton leftSlot;
	public ToasterSlotButton rightSlot;
	public ToasterSlotButton[] Slots => new ToasterSlotButton[] { leftSlot, rightSlot };
	public List<ISlotReleaseAction> slotReleaseActions = new List<ISlotReleaseAction>();

	[Header("Parts")]
	public ToasterSFX sfx;
	[SerializeField]
	protected SquashAndStretch squash;
	public CornerPositions corners;
	public GroundCheck[] groundChecks;
	public GroundCheck lastGroundCheck { get; private set; }

	protected Vector3 spawnPosition;
	protected bool visible = true;
	public bool Hidden => !visible;

	UnityAction teleportCallback;

	protected virtual void Awake()
	{
		rb2d = GetComponent<Rigidbody2D>();
		sfx = gameObject.GrabComponentIfNull<ToasterSFX>(sfx);
		if (colliders == null || colliders.Length == 0)
			colliders = GetComponents<Collider2D>();
		if (groundChecks == null || groundChecks.Length == 0)
			groundChecks = GetComponentsInChildren<GroundCheck>();

		// The toaster's own bump and flip; variants add theirs while they run.
		slotReleaseActions.AddRange(GetComponents<ISlotReleaseAction>());
		slotReleaseActions.Remove(this);
		UpdateInterfaces();
		Map.PhysicsObjects.Add(rb2d);
	}

	protected virtual void OnDestroy()
	{
		Map.PhysicsObjects.Remove(rb2d);
	}

	/// <summary>
	/// Points both slots' release at this toaster and rebuilds their press event from the actions
	/// that also handle presses. Called again whenever slotReleaseActions changes.
	/// </summary>
	public void UpdateInterfaces()
	{
		foreach (var slot in Slots)
		{
			slot.slotReleaseAction = this;
			slot.i_slotReleaseAction = this;
			slot.onPressSlot = null;
			foreach (var action in slotReleaseActions)
			{
				if (action is ISlotPressAction press)
					slot.onPressSlot += press.OnSlotPress;
			}
		}
	}

	public void OnSlotRelease(ToasterSlotButton slotButton, float pressForce)
	{
		for (int i = 0; i < slotReleaseActions.Count; i++)
			slotReleaseActions[i].OnSlotRelease(slotButton, pressForce);
	}

	public void MainAction()
	{
		foreach (var action in GetComponents<IHasMainAction>())
			action.MainAction();
	}

	public Vector2 GetOrientation()
	{
		return transform.up;
	}

	/// <summary>
	/// Share of the slots holding something: 0, 0.5 or 1.
	/// </summary>
	public virtual float GetFilledFactor()
	{
		var slots = Slots;
		int filled = 0;
		foreach (var slot in slots)
		{
			if (slot.ejector != null && slot.ejector.hasObject)
				filled++;
		}
		return (float)filled / slots.Length;
	}

	/// <summary>
	/// True when any ground check hits; that check is kept as lastGroundCheck.
	/// </summary>
	public virtual bool Grounded()
	{
		foreach (var check in groundChecks)
		{
			if (check.CheckGrounded())
			{
				lastGroundCheck = check;
				return true;
			}
		}
		return false;
	}

	public virtual void Hide()
	{
		visible = false;
		gameObject.SetActive(false);
	}

	public virtual void Show()
	{
		visible = true;
		gameObject.SetActive(true);
	}

	public void Teleport(Vector3 position, Quaternion rotation)
	{
		transform.position = position;
		transform.rotation = rotation;
		teleportCallback.Raise();
	}

	public void AddTeleportCallback(UnityAction newCallback)
	{
		teleportCallback += newCallback;
	}

	public void RemoveTeleportCallback(UnityAction newCallback)
	{
		teleportCallback -= newCallback;
	}

	public void RaiseTeleportCallback()
	{
		teleportCallback.Raise();
	}
}
