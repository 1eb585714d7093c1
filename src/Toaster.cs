/*
 * Drives a player's toaster body. On enable it runs only for joined players, adds itself to a
 * static list of active toasters and moves to the other team if its team already has two members.
 * It then pairs with a teammate, loads its skin model, applies its colour, goes to a map spawn
 * point and records that spot. Static helpers scale, teleport or filter every toaster in that
 * list. ReplaceSkin must run before ChangeColor, because the colour is written through a component
 * on the current model object.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;


[RequireComponent(typeof(Rigidbody2D))]
public class Toaster : ToasterBase
{
	#region REFERENCES
	[Header("Player Config")]
	public GamePlayerConfig playerConfig;

	[HideInNormalInspector]
	public Toaster teamMate;
	#endregion

	#region SKIN
	[Header("Skin")]
	public Transform modelParentObj;
	private ToasterModelInfos model;
	public GameObject modelObj { get; private set; }
	#endregion

	#region COLORS
	[HideInNormalInspector]
	public ToasterColor currColor;
	private ToasterColorSet colorSetter;
	#endregion

	#region TOASTER MAIN PARTS
	[Header("Toaster Parts")]
	public ToasterLife toasterLife;
	public ToasterFallFailSafe toasterFallFailSafe;
	public ToasterBump toasterBump;
	public ToasterInputs inputs;
	public ToasterFlip toasterFlip;
	public UnityAction OnSetupComplete = delegate { };

	public SmashBubble smashBubble;
	public ToasterOverlapDetector overlapDetector;
	#endregion

	#region SCALING
	public UnityAction<float> AfterRescale = delegate { };
	#endregion

	#region COLOR EVENTS
	public UnityAction<ToasterColor> OnChangeColor = delegate { };
	#endregion



	#region GENERAL
	/// <summary>
	/// Shared by every instance. OnEnable adds a toaster once and OnDisable removes it, so the list
	/// holds only enabled, joined toasters.
	/// </summary>
	private static List<Toaster> currents = new List<Toaster>();
	public static List<Toaster> Currents { get { return currents; } }
	#endregion


	#region MAIN METHODS
	protected override void Awake()
	{
		base.Awake();
		toasterBump = GetComponent<ToasterBump>();
		inputs = GetComponent<ToasterInputs>();

		// Raises 1 so listeners start at unit scale before any call to Scale.
		AfterRescale.Raise(1);
	}
	public void OnEnable()
	{
		// A toaster whose player has not joined turns its own GameObject off. The return skips
		// registration and all setup.
		if (!playerConfig.joined)
		{
			gameObject.SetActive(false);
			return;
		}

		if (!currents.Contains(this))
			currents.Add(this);

		UpdateInterfaces();
		// Runs before SetUpTeamMate so that pairing uses the team after any switch.
		CheckTeamMatesOverflow();
		SetUpTeamMate();

		// Resets the scale without raising AfterRescale. Listeners keep whatever scale they last
		// received.
		transform.localScale = Vector3.one;
		ReplaceSkin();
		ChangeColor();
		if(Map.Current != null)
			Map.Current.PositionToSpawnPoint(this);

		if (squash != null)
			squash.StartSquashAnim(-1);

		// Recorded after the map has placed the toaster, so ResetPositionToSpawn returns it to
		// that spawn point.
		spawnPosition = transform.position;
		OnSetupComplete.Raise();
	}
	public void OnDisable()
	{
		currents.Remove(this);
		ClearTeamMate();
		Map.FreeSpawnPoint(this);
	}

	public void ResetPositionToSpawn()
	{
		transform.position = spawnPosition;
		transform.rotation = Quaternion.identity;
		rb2d.velocity = Vector2.zero;
	}
	/// <summary>
	/// Builds a new list in Currents order. It is empty when no toaster has that team.
	/// </summary>
	public static List<Toaster> GetToastersInTeam(PlayerTeam team)
	{
		List<Toaster> list = new List<Toaster>();
		for (int i = 0; i < Currents.Count; i++)
		{
			if (Currents[i].playerConfig.team == team)
				list.Add(Currents[i]);
		}
		return list;
	}
	#endregion

	#region SCALING METHODS
	public static void ScaleAll(float scale)
	{
		foreach (Toaster toaster in Currents)
		{
			toaster.Scale(scale);
		}
	}
	public void Scale(float scale)
	{
		transform.localScale = Vector3.one * scale;
		AfterRescale.Raise(scale);
	}
	#endregion

	#region POSITION METHODS
	public static void TeleportAllToSpawn()
	{
		foreach (var toaster in Currents)
		{
			toaster.ResetPositionToSpawn();
		}
	}
	public void SetUpSpawnAndTeleport(Vector3 position)
	{
		spawnPosition = position;
		TeleportWithObjects(spawnPosition);
	}

	/// <summary>
	/// Every object detected by a slot ejector that implements ITeleportable moves with the toaster
	/// and keeps its offset. For example, an item at (1,2) with the toaster at (0,0), moved to
	/// (5,5), lands at (6,7). Items move first because the offset is measured from the toaster's
	/// position before it moves.
	/// </summary>
	public void TeleportWithObjects(Vector3 position)
	{
		// move childs
		foreach (var slot in Slots)
		{
			foreach (var item in slot.ejector.detectedObjects)
			{
				var teleportable = item.GetComponent<ITeleportable>();
				if (teleportable != null)
				{
					var deltaPos = item.transform.position - transform.position;
					teleportable.Teleport(position + deltaPos, item.transform.rotation);
				}
			}
		}

		// move toaster
		Teleport(position, transform.rotation);
	}
	#endregion

	#region SKIN METHODS
	public void ReplaceSkin()
	{
		ReplaceSkin(playerConfig.toasterSkin);
	}
	public void ReplaceSkin(ToasterSkin _skin)
	{
		ReplaceSkin(_skin.skinModel);
	}
	/// <summary>
	/// When no model is known yet, an existing child model is looked up so it gets destroyed rather
	/// than duplicated. model is then reassigned to the new instance's component, so the slot
	/// buttons point into the copy and not the prefab.
	/// </summary>
	public void ReplaceSkin(ToasterModelInfos _infos)
	{
		if (modelObj == null)
			FindCurrentModel();

		if (modelObj != null)
			Destroy(modelObj);

		model = _infos;
		modelObj = Instantiate(model.gameObject, modelParentObj);
		model = modelObj.GetComponent<ToasterModelInfos>();

		SetButtonsObjOnSlots();
	}
	#endregion

	#region COLOR METHODS
	public void ChangeColor()
	{
		currColor = playerConfig.color;
		// In a team match the team colour replaces the player's own colour.
		if (Map.Current != null && Map.Current.teamMatch)
			currColor = playerConfig.team.ToToasterColor();

		ChangeColor(currColor);
	}
	public void ChangeColor(ToasterColor color)
	{
		// Fetched again on every call because ReplaceSkin may have swapped modelObj. A model must
		// exist before this runs.
		colorSetter = modelObj.GetComponent<ToasterColorSet>();
		if (colorSetter != null)
		{
			colorSetter.color = color;
			colorSetter.UpdateColor();
		}

		OnChangeColor.Raise(color);
	}
	#endregion

	#region COMPONENT METHODS
	public void SetSmashBubbleActive(bool state)
	{
		smashBubble.gameObject.SetActive(state);
	}
	/// <summary>
	/// Counts other joined toasters on this team. When a second one is found, this toaster switches
	/// to the opposite team. For example, if two others are already on LeftTeam, the count reaches
	/// 2 and this toaster is moved.
	/// </summary>
	private void CheckTeamMatesOverflow()
	{
		int count = 0;
		for (int i = 0; i < currents.Count; i++)
		{
			if (currents[i].playerConfig.team == playerConfig.team
			&& currents[i].playerConfig.joined
			&& playerConfig.joined
			&& currents[i] != this)
				count++;

			if (count > 1)
			{
				playerConfig.team = playerConfig.team.Opposite();
				return;
			}
		}
	}
	private bool FindCurrentModel()
	{
		var skin = modelParentObj.GetComponentInChildren<ToasterModelInfos>();
		if (skin == null)
			return false;

		model = skin;
		modelObj = skin.gameObject;

		SetButtonsObjOnSlots();
		return true;
	}
	public void SetButtonsObjOnSlots()
	{
		if (model == null)
			return;

		leftSlot.SetButton(model.buttonLeft, model.buttonDownPos, model.buttonUpPos);
		rightSlot.SetButton(model.buttonRight, model.buttonDownPos, model.buttonUpPos);
	}

	/// <summary>
	/// Hides the model, stops the body and disables colliders, the overlap detector and the slots.
	/// The GameObject itself stays active. Show reverses all of this and also reactivates the
	/// GameObject.
	/// </summary>
	public override void Hide()
	{
		visible = false;
		modelObj.SetActive(false);
		rb2d.velocity = Vector2.zero;

		foreach(var collider in colliders)
			collider.enabled = false;

		overlapDetector.gameObject.SetActive(visible);
		foreach (var buttonSlot in Slots)
		{
			buttonSlot.gameObject.SetActive(visible);
		}
	}
	public override void Show()
	{
		visible = true;
		modelObj.SetActive(true);
		gameObject.SetActive(true);

		foreach (var collider in colliders)
			collider.enabled = true;

		overlapDetector.gameObject.SetActive(visible);
		foreach (var buttonSlot in Slots)
		{
			buttonSlot.gameObject.SetActive(visible);
		}
	}
	#endregion

	#region TEAM METHODS
	/// <summary>
	/// Every other toaster on the same team gets this toaster as its mate. If several match, this
	/// toaster keeps the last one in list order.
	/// </summary>
	private void SetUpTeamMate()
	{
		teamMate = null;
		for (int i = 0; i < currents.Count; i++)
		{
			if (currents[i] != this && currents[i].playerConfig.team == playerConfig.team)
			{
				currents[i].teamMate = this;
				this.teamMate = currents[i];
			}
		}
	}
	/// <summary>
	/// The partner's link is cleared only if it still points back to this toaster, so a newer
	/// pairing is left intact.
	/// </summary>
	private void ClearTeamMate()
	{
		if (teamMate != null)
		{
			if (teamMate.teamMate == this)
				teamMate.teamMate = null;

			teamMate = null;
		}
	}
	#endregion
}
