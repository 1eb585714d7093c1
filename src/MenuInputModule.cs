/*
 * Drives a uGUI menu from Rewired players and the mouse, keeping its own selected Selectable in
 * step with the EventSystem. Each frame Update recomputes interactability first, then polls
 * submit, cancel and navigation for every configured player, then handles mouse hover, clicks,
 * drags and scrolling. Submitting simulates a pointer press and then acts by type: it invokes a
 * Button, flips a Toggle, or opens a TMP_Dropdown and routes hover raycasts into it. Navigation is
 * edge-triggered per player through MenuPlayer. Start allocates the per-player state and caches
 * the EventSystem before Update uses them.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(EventSystem))]
public class MenuInputModule : MonoBehaviour
{
	[Header("Components")]
	public Selectable firstSelected;

	private Menu menu;
	private CanvasGroup mainCanvasGroup;
	private BaseRaycaster raycaster;
	private PointerEventData pointerEventData;
	private Selectable lastMouseSelected;
	private EventSystem eventSystem;
	private bool interactable;

	[Header("Input Settings")]
	public int[] playerID;
	private MenuPlayer[] players;
	private Selectable selected;

	public const float minMoveMagnitude = 0.25f;
	/// <summary>
	/// Sorts raycast hits so that index 0 is the hit FindBestSelectable uses.
	/// </summary>
	private static readonly System.Comparison<RaycastResult> raycastComparer = UIModuleHelpers.RaycastComparer;

	/// <summary>
	/// Reused every frame and cleared before each raycast.
	/// </summary>
	private List<RaycastResult> raycastResults = new List<RaycastResult>();

	public bool Interactable
	{
		get
		{
			return interactable;
		}
	}
	public UnityEngine.UI.Selectable Selected
	{
		get
		{
			return selected;
		}
		set
		{
			Select(value);
		}
	}

	public UnityEngine.Events.UnityAction OnSelect;
	public UnityEngine.Events.UnityAction OnSubmit;

	/// <summary>
	/// Dropdown opened by the last submit; ExitCurrentDropdown hides it and gives the selection
	/// back to it.
	/// </summary>
	TMPro.TMP_Dropdown lastDropdown;
	/// <summary>
	/// Once set by opening a dropdown, HandleMouseSelection raycasts through this instead of the
	/// menu's raycaster.
	/// </summary>
	UnityEngine.UI.GraphicRaycaster ddRaycaster;

	/// <summary>
	/// Treats the selection as a dropdown entry when it is a Toggle whose GameObject name starts
	/// with "Item ".
	/// </summary>
	public bool InsideDropdown
	{
		get
		{
			SyncWithEventSystemCurrent();

			if (selected == null)
			{
				return false;
			}
			if (!(selected is UnityEngine.UI.Toggle))
			{
				return false;
			}

			if (selected.gameObject.name.StartsWith("Item "))
			{
				return true;
			}
			return false;
		}
	}

	// Auto reference component on Reset.
	void Reset()
	{
		firstSelected = transform.parent.GetComponentInChildren<UnityEngine.UI.Selectable>();
	}
	void OnDisable()
	{
		// isActiveAndEnabled reads false while this component is being disabled, so the canvas
		// group and EventSystem are switched off with it.
		SetInteractable();
	}

	// Initialize component at start.
	void Start()
	{
		players = new MenuPlayer[playerID.Length];
		eventSystem = GetComponent<UnityEngine.EventSystems.EventSystem>();
		raycaster = GetComponentInParent<UnityEngine.EventSystems.BaseRaycaster>();
		menu = GetComponentInParent<Menu>();
		if (menu != null)
			menu.inputModule = this;
		mainCanvasGroup = GetComponentInParent<CanvasGroup>();
		// Canvases are laid out before the first selection so selecting and auto-scrolling see
		// final positions.
		UnityEngine.Canvas.ForceUpdateCanvases();
		Select(firstSelected);
		if (firstSelected != null)
			UIModuleHelpers.AutoScrollDropdown(firstSelected);
	}

	// Perform upkeep and GetButtonDown input handling.
	void Update()
	{
		SetInteractable();

		if (!interactable)
		{
			return;
		}

		// The players array is reallocated if playerID changed length, which resets every player's
		// navigation state.
		if (playerID.Length != players.Length)
		{
			players = new MenuPlayer[playerID.Length];
		}
		for (int id = 0; id < playerID.Length; id++)
		{
			// Submit wins over cancel, and navigation runs only on frames with neither. If two
			// players submit in the same frame, SubmitCurrent runs twice.
			Rewired.Player rePlayer = Rewired.ReInput.players.GetPlayer(playerID[id]);

			Vector2 moveVector = GetRawMoveVector(rePlayer);

			if (rePlayer.GetButtonDown(MyInputs.MenuSubmit))
			{
				SubmitCurrent();
			}
			else if (rePlayer.GetButtonDown(MyInputs.MenuCancel))
			{
				CancelCurrent();
			}
			else
			{
				ProcessNavigation(moveVector, id);
			}
		}

		HandleMouse();
	}

	public void SetInteractable()
	{
		// Input is accepted only when this module has no Menu or its Menu is the top of the menu
		// list. Otherwise the canvas group and EventSystem are disabled and Update returns early.
		bool isCurrentMenu = menu != null && menu == Menu.Current;
		interactable = ( isCurrentMenu || menu == null) && isActiveAndEnabled;
		if (mainCanvasGroup != null)
		{
			mainCanvasGroup.interactable = interactable;
		}
		if (eventSystem != null)
		{
			eventSystem.enabled = interactable;
		}
	}

	public void ReselectCurrent()
	{
		// The selection is forced back on even if it was disabled, so its select callbacks fire
		// again.
		UnityEngine.UI.Selectable previous = selected;
		Deselect();
		Select(previous, true);
	}

	// Selects an object as current.
	public void Select(UnityEngine.UI.Selectable selectable)
	{
		Select(selectable, false);
	}

	public void Select(UnityEngine.UI.Selectable selectable, bool selectInactive)
	{
		// A null target clears the selection. Without selectInactive, an inactive or
		// non-interactable target is ignored and the old selection stays.
		if (selectable == null)
		{
			Deselect();
			return;
		}

		if (selectInactive)
		{
			selectable.gameObject.SetActive(true);
			selectable.enabled = true;
			selectable.interactable = true;
		}
		else if (!selectable.isActiveAndEnabled || !selectable.IsInteractable())
		{
			return;
		}

		Deselect();

		selected = selectable;
		// Clearing the EventSystem selection first makes it register the object again even when it
		// was already selected.
		eventSystem.SetSelectedGameObject(null);
		eventSystem.SetSelectedGameObject(selectable.gameObject);
		selectable.OnSelect(null);

		OnSelect.Raise();
	}

	// Deselects current object.
	public void Deselect()
	{
		// Fetched lazily because Deselect can run before Start has cached the EventSystem.
		if (eventSystem == null)
		{
			eventSystem = GetComponent<EventSystem>();
		}
		eventSystem.SetSelectedGameObject(null);
		if (selected != null)
		{
			selected.OnDeselect(null);
			selected = null;
		}
	}

	public void CancelCurrent()
	{
		// Only MenuOneShot menus react to cancel; for any other menu it does nothing.
		if (menu is MenuOneShot)
		{
			(menu as MenuOneShot).Cancel();
		}
	}

	public void SubmitCurrent()
	{
		// Syncing first picks up selections made by the EventSystem itself, such as a dropdown
		// item. A selection that is no longer interactable is dropped instead of submitted.
		SyncWithEventSystemCurrent();

		if (selected == null)
		{
			return;
		}

		if (!selected.isActiveAndEnabled || !selected.IsInteractable())
		{
			Deselect();
			return;
		}

		// Pointer events carry the current mouse position even when the submit came from a
		// gamepad.
		SetPointerEvent();

		selected.OnPointerDown(pointerEventData);
		selected.OnPointerUp  (pointerEventData);

		if (selected is IBeginDragHandler)
		{
			(selected as IBeginDragHandler).OnBeginDrag(pointerEventData);
			// For a gamepad submit with the mouse released, dragging stays false, so hover
			// selection is not frozen.
			dragging = Input.GetMouseButton(0);
		}

		if (selected is UnityEngine.UI.Button)
		{
			UnityEngine.UI.Button bttn = (selected as Button);
			if (bttn.onClick != null)
				bttn.onClick.Invoke();
		}
		else if (selected is UnityEngine.UI.Toggle)
		{
			UnityEngine.UI.Toggle tgl = (selected as Toggle);
			tgl.isOn = !tgl.isOn;
		}
		else if (selected is TMPro.TMP_Dropdown)
		{
			TMPro.TMP_Dropdown dd = (selected as TMP_Dropdown);
			lastDropdown = dd;
			dd.Show();

			// Opening the list may leave an item selected in the EventSystem; if so, it becomes
			// this module's selection.
			if (eventSystem.currentSelectedGameObject != null)
			{
				UnityEngine.UI.Selectable ddSelected = eventSystem.currentSelectedGameObject.GetComponent<Selectable>();
				if (ddSelected != null)
				{
					Select(ddSelected);
				}
			}

			ddRaycaster = dd.GetComponentInChildren<UnityEngine.UI.GraphicRaycaster>();
		}

		OnSubmit.Raise();
	}

	bool dragging;

	void HandleMouse()
	{
		// A hidden cursor forgets the hovered element, so the next visible hover selects again.
		if (!CursorHandler.Visible)
		{
			lastMouseSelected = null;
			return;
		}

		SetPointerEvent();

		HandleMouseSelection();
		HandleMouseClicks();
		HandleMouseScroll();
	}

	void HandleMouseScroll()
	{
		if (selected == null)
		{
			return;
		}

		// Scrolling is forwarded only when the selection came from the mouse, to the nearest
		// IScrollHandler above it in the hierarchy.
		if (lastMouseSelected == selected)
		{
			IScrollHandler scrollHandler = UIModuleHelpers.FindComponentUpHierarchy<UnityEngine.EventSystems.IScrollHandler>(selected.transform);
			if (scrollHandler == null)
			{
				return;
			}
			scrollHandler.OnScroll(pointerEventData);
		}
	}

	void HandleMouseSelection()
	{
		// While dragging, hover selection is frozen so the drag stays on its element.
		if (dragging)
		{
			return;
		}

		BaseRaycaster currRaycaster = (ddRaycaster != null) ? ddRaycaster : raycaster;

		raycastResults.Clear();
		currRaycaster.Raycast(pointerEventData, raycastResults);

		UnityEngine.UI.Selectable newSelectable;

		newSelectable = FindBestSelectable(raycastResults, currRaycaster);

		if (newSelectable != null)
		{
			// Selection changes only when the hovered element changes. A still cursor does not
			// undo keyboard or gamepad navigation every frame.
			if (newSelectable != lastMouseSelected)
			{
				// new mouse selection
				Select(newSelectable);
				lastMouseSelected = newSelectable;
			}
		}
		else
		{
			lastMouseSelected = null;
		}

		// cursor
		// set to "point" when hover on buttons, otherwise cursor is default (ugly version)

		if (CursorHandler.current != null)
		{
			// The pointing cursor shows only while the hovered element is still the current
			// selection.
			if (newSelectable != null && selected == lastMouseSelected)
			{
				CursorHandler.Point();
			}
			else
			{
				CursorHandler.UnPoint();
			}
		}
	}

	private UnityEngine.UI.Selectable FindBestSelectable(List<RaycastResult> results, BaseRaycaster currRaycaster)
	{
	   // A single hit skips sorting. Otherwise the sorted first hit is used, searching upward from
	   // it for a Selectable with the raycaster's transform as the bound.
	   if (results.Count == 0)
	   {
		   return null;
	   }
	   if (results.Count == 1)
	   {
		   return results[0].gameObject.transform.FindComponentUpHierarchy<Selectable>(currRaycaster.transform);
	   }

	   results.Sort(raycastComparer);
	   return results[0].gameObject.transform.FindComponentUpHierarchy<Selectable>(currRaycaster.transform);
	}

	void HandleMouseClicks()
	{
		if (Input.GetMouseButtonDown(0))
		{
			// A click on the hovered, selected element submits it. A click elsewhere clears the
			// hover and closes any open dropdown. When both are null, SubmitCurrent returns early
			// and the dropdown still closes.
			if (lastMouseSelected == selected)
			{
				SubmitCurrent();
			}
			else
			{
				lastMouseSelected = null;
			}

			if (lastMouseSelected == null)
			{
				ExitCurrentDropdown();
			}
		}

		// OnDrag is sent every frame the button is held over an IDragHandler such as a Slider.
		if (Input.GetMouseButton(0) && selected is IDragHandler)
		{
			(selected as IDragHandler).OnDrag(pointerEventData);
			dragging = true;
		}

		if (Input.GetMouseButtonUp(0))
		{
			if (selected is IEndDragHandler)
			{
				(selected as IEndDragHandler).OnEndDrag(pointerEventData);
				dragging = true;
			}

			dragging = false;
		}
	}

	public void ExitCurrentDropdown()
	{
		if (lastDropdown != null)
		{
			lastDropdown.Hide();
			Select(lastDropdown);
			lastDropdown = null;
		}
	}

	void SetPointerEvent()
	{
		if (pointerEventData == null)
		{
			pointerEventData = new PointerEventData(eventSystem);
		}
		pointerEventData.position   = Input.mousePosition;
		// The scroll delta is scaled by 10 before it reaches scroll handlers.
		pointerEventData.scrollDelta = Input.mouseScrollDelta * 10;
	}

	// Handles movement input.
	void ProcessNavigation(Vector2 move, int player)
	{
		// Below 0.25 magnitude the stick counts as neutral; (0.1, 0.2) has magnitude about 0.22.
		// The player's last move is cleared so the next push counts as a fresh press.
		if (move.magnitude < minMoveMagnitude)
		{
			// stick is back to neutral
			players[player].lastMove = false;
			return;
		}

		SyncWithEventSystemCurrent();

		// With nothing selected, the first push only selects firstSelected and does not move.
		if (selected == null)
		{
			Select(firstSelected);
			UIModuleHelpers.AutoScrollDropdown(firstSelected);
			players[player].lastMove = true;
			return;
		}

		Direction direction = GetDirection(move, player);

		// A held stick moves only once. Another step needs a change of direction or a return to
		// neutral.
		if (direction != players[player].lastMoveDirection || !players[player].lastMove)
		{
			// direction has changed
			players[player].lastMoveDirection = direction;

			if (IsSliderMove(direction))
			{
				Slider sl = selected as Slider;
				// Each push moves the slider by a tenth of its range, toward its maximum or
				// minimum.
				sl.normalizedValue += 0.1f * GetSliderPositive(direction, sl);
			}
			else
			{
				Selectable nextSelected = FindNextSelectable(selected, direction);
				if (nextSelected != null)
				{
					Select(nextSelected);
					UIModuleHelpers.AutoScrollDropdown(nextSelected);
				}
			}
		}

		players[player].lastMove = true;
	}

	public void SyncWithEventSystemCurrent()
	{
		// sync at every move, but only go forward, not back
		if (selected != null)
		{
			if (selected.gameObject != eventSystem.currentSelectedGameObject)
			{
				if (eventSystem.currentSelectedGameObject != null)
				{
					UnityEngine.UI.Selectable newSelected = eventSystem.currentSelectedGameObject.GetComponent<Selectable>();
					if (newSelected != null)
					{
						selected = newSelected;
						return;
					}
				}
			}
		}
		else
		{
			if (eventSystem.currentSelectedGameObject != null)
			{
				UnityEngine.UI.Selectable newSelected = eventSystem.currentSelectedGameObject.GetComponent<Selectable>();
				if (newSelected != null)
				{
					selected = newSelected;
				}
			}
		}
	}

	Direction GetDirection(Vector2 move, int player)
	{
		// compensate for repeat loss on second direction.
		float horizontalBias = (players[player].lastMoveIsVertical) ? (-0.1f) : 0.1f;

		bool vertical = Mathf.Abs(move.y) > (Mathf.Abs(move.x) + horizontalBias);

		players[player].lastMoveIsVertical = vertical;

		if (vertical)
		{
			return (move.y < 0) ? Direction.Down : Direction.Up;
		}
		else
		{
			return (move.x < 0) ? Direction.Left : Direction.Right;
		}
	}

	Vector2 GetRawMoveVector(Rewired.Player rePlayer)
	{
		Vector2 move = Vector2.zero;
		move.x = rePlayer.GetAxis(MyInputs.MenuNavX);
		move.y = rePlayer.GetAxis(MyInputs.MenuNavY);

		return move;
	}

	bool IsSliderMove(Direction dir)
	{
		if (!(selected is Slider))
		{
			return false;
		}

		Slider slider = selected as Slider;

		// A push moves the slider only along its own axis; a push across it falls through to
		// normal navigation.
		bool sliderVertical = slider.direction == Slider.Direction.BottomToTop || slider.direction == Slider.Direction.TopToBottom;

		if (!(dir.IsVertical() && sliderVertical || !dir.IsVertical() && !sliderVertical))
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// Returns +1 when pushing toward the slider's maximum end: on a RightToLeft slider, Left gives
	/// +1 and Right gives -1.
	/// </summary>
	int GetSliderPositive(Direction dir, Slider sl)
	{
		if (sl.direction == Slider.Direction.BottomToTop)
		{
			return (dir == Direction.Up) ? 1 : -1;
		}
		else if (sl.direction == Slider.Direction.TopToBottom)
		{
			return (dir == Direction.Down) ? 1 : -1;
		}
		else if (sl.direction == Slider.Direction.LeftToRight)
		{
			return (dir == Direction.Right) ? 1 : -1;
		}
		else if (sl.direction == Slider.Direction.RightToLeft)
		{
			return (dir == Direction.Left) ? 1 : -1;
		}
		return 1;
	}

	// Finds next selectable object in specified direction.
	Selectable FindNextSelectable(Selectable _current, Direction dir)
	{
		// Uses each Selectable's own navigation setup and may return null at an edge, which leaves
		// the selection unchanged. With no current selection it falls back to firstSelected.
		if (_current != null)
		{
			if (dir == Direction.Up)
			{
				return _current.FindSelectableOnUp();
			}
			else if (dir == Direction.Down)
			{
				return _current.FindSelectableOnDown();
			}
			else if (dir == Direction.Right)
			{
				return _current.FindSelectableOnRight();
			}
			else
			{
				return _current.FindSelectableOnLeft();
			}
		}
		else if (firstSelected != null)
		{
			return firstSelected;
		}

		return null;
	}

	/// <summary>
	/// Per-player navigation state. lastMove and lastMoveDirection make moves edge-triggered, and
	/// lastMoveIsVertical feeds the axis hysteresis in GetDirection.
	/// </summary>
	[System.Serializable]
	struct MenuPlayer
	{
		public bool lastMove;
		public Direction lastMoveDirection;
		public bool lastMoveIsVertical;
	}
}
