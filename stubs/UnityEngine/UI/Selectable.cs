// Stand-in for UnityEngine.UI's Selectable and Navigation (Unity is not available here): interactable
// state (with parent CanvasGroups), selection through the EventSystem, and navigation (explicit links, or
// the nearest enabled selectable in that direction by transform position).
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public struct Navigation
	{
		[System.Flags]
		public enum Mode { None = 0, Horizontal = 1, Vertical = 2, Automatic = 3, Explicit = 4 }

		public Mode mode { get; set; }
		public Selectable selectOnUp { get; set; }
		public Selectable selectOnDown { get; set; }
		public Selectable selectOnLeft { get; set; }
		public Selectable selectOnRight { get; set; }

		public static Navigation defaultNavigation { get { return new Navigation { mode = Mode.Automatic }; } }
	}

	public class Selectable : UIBehaviour, ISelectHandler, IDeselectHandler
	{
		// Active and enabled selectables.
		internal static readonly List<Selectable> enabledSelectables = new List<Selectable>();
		static Selectable() { StandIn.Engine.Resetting += enabledSelectables.Clear; }

		bool isInteractable = true;

		public Navigation navigation { get; set; } = Navigation.defaultNavigation;
		public Graphic targetGraphic { get; set; }

		public Image image
		{
			get { return targetGraphic as Image; }
			set { targetGraphic = value; }
		}

		public bool interactable
		{
			get { return isInteractable; }
			set
			{
				isInteractable = value;
				EventSystem es = EventSystem.current;
				if (!value && es != null && es.currentSelectedGameObject == gameObject)
					es.SetSelectedGameObject(null);
			}
		}

		protected override void Awake()
		{
			if (targetGraphic == null)
				targetGraphic = GetComponent<Graphic>();
		}

		protected override void OnEnable() { enabledSelectables.Add(this); }
		protected override void OnDisable() { enabledSelectables.Remove(this); }

		public virtual bool IsInteractable()
		{
			if (!isInteractable)
				return false;
			// Every enabled CanvasGroup up to the root counts; Unity stops climbing at a group
			// with ignoreParentGroups set, which this stub lacks.
			for (Transform t = transform; t != null; t = t.parent)
			{
				CanvasGroup group = t.GetComponent<CanvasGroup>();
				if (group != null && group.enabled && !group.interactable)
					return false;
			}
			return true;
		}

		public virtual void OnSelect(BaseEventData eventData) { }
		public virtual void OnDeselect(BaseEventData eventData) { }

		/// <summary>
		/// Any pointer button selects here; Unity reacts only to the left button.
		/// </summary>
		public virtual void OnPointerDown(PointerEventData eventData)
		{
			EventSystem es = EventSystem.current;
			if (IsInteractable() && navigation.mode != Navigation.Mode.None && es != null)
				es.SetSelectedGameObject(gameObject, eventData);
		}

		public virtual void OnPointerUp(PointerEventData eventData) { }

		/// <summary>
		/// Unity first turns each direction by this object's rotation; these use world up, down,
		/// left and right.
		/// </summary>
		public virtual Selectable FindSelectableOnUp() { return Find(Navigation.Mode.Vertical, navigation.selectOnUp, Vector3.up); }
		public virtual Selectable FindSelectableOnDown() { return Find(Navigation.Mode.Vertical, navigation.selectOnDown, Vector3.down); }
		public virtual Selectable FindSelectableOnLeft() { return Find(Navigation.Mode.Horizontal, navigation.selectOnLeft, Vector3.left); }
		public virtual Selectable FindSelectableOnRight() { return Find(Navigation.Mode.Horizontal, navigation.selectOnRight, Vector3.right); }

		Selectable Find(Navigation.Mode axis, Selectable explicitTarget, Vector3 direction)
		{
			Navigation.Mode mode = navigation.mode;
			if (mode == Navigation.Mode.Explicit)
				return explicitTarget;
			if ((mode & axis) == 0)
				return null;
			return FindSelectable(direction);
		}

		// Best score: far along the direction, close in distance.
		public Selectable FindSelectable(Vector3 dir)
		{
			// Unity measures from this rect's edge to the centres of the other rects, not between
			// pivots.
			Vector3 from = transform.position;
			Selectable best = null;
			float bestScore = 0f;
			foreach (Selectable s in enabledSelectables)
			{
				if (s == this || !s.IsInteractable() || s.navigation.mode == Navigation.Mode.None)
					continue;
				Vector3 to = s.transform.position - from;
				float dot = Vector3.Dot(dir, to);
				if (dot <= 0f)
					continue;
				float score = dot / to.sqrMagnitude;
				if (score > bestScore)
				{
					bestScore = score;
					best = s;
				}
			}
			return best;
		}
	}
}
