// Stand-in for UnityEngine.EventSystems' UIBehaviour and EventSystem (Unity is not available here):
// the selection and the select/deselect/update-selected messages; no input module.
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	public abstract class UIBehaviour : MonoBehaviour
	{
		protected virtual void Awake() { }
		protected virtual void OnEnable() { }
		protected virtual void OnDisable() { }
	}

	public class EventSystem : UIBehaviour
	{
		static readonly List<EventSystem> enabledSystems = new List<EventSystem>();
		static EventSystem() { StandIn.Engine.Resetting += enabledSystems.Clear; }

		// The most recently enabled one.
		public static EventSystem current
		{
			// Unity returns the first enabled system instead, so a system enabled later does not
			// take over there.
			get { return enabledSystems.Count > 0 ? enabledSystems[enabledSystems.Count - 1] : null; }
		}

		GameObject selected;
		bool selecting;

		public GameObject currentSelectedGameObject { get { return selected; } }

		protected override void OnEnable() { enabledSystems.Remove(this); enabledSystems.Add(this); }
		protected override void OnDisable() { enabledSystems.Remove(this); }

		public void SetSelectedGameObject(GameObject selectedGameObject)
		{
			SetSelectedGameObject(selectedGameObject, null);
		}

		public void SetSelectedGameObject(GameObject selectedGameObject, BaseEventData pointer)
		{
			// A nested call made while the messages go out is dropped silently; Unity drops it but
			// logs an error.
			if (selecting || selectedGameObject == selected)
				return;
			selecting = true;
			BaseEventData data = pointer ?? new BaseEventData(this);
			Send<IDeselectHandler>(selected, h => h.OnDeselect(data));
			selected = selectedGameObject;
			Send<ISelectHandler>(selected, h => h.OnSelect(data));
			selecting = false;
		}

		void Update()
		{
			if (current != this || selected == null)
				return;
			BaseEventData data = new BaseEventData(this);
			Send<IUpdateSelectedHandler>(selected, h => h.OnUpdateSelected(data));
		}

		// Calls every active and enabled component of target implementing T.
		internal static void Send<T>(GameObject target, Action<T> call) where T : class
		{
			if (target == null)
				return;
			foreach (Component c in target.GetComponents<Component>())
			{
				T handler = c as T;
				Behaviour b = c as Behaviour;
				if (handler != null && (b == null || b.isActiveAndEnabled))
					call(handler);
			}
		}
	}
}
