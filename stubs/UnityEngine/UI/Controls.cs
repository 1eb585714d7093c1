// Stand-in for UnityEngine.UI's Button, Toggle, ToggleGroup, Slider and ScrollRect (Unity is not
// available here): values and events as in Unity; nothing is drawn, no layout.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent { }

		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
	}

	public class Toggle : Selectable
	{
		public class ToggleEvent : UnityEvent<bool> { }

		public ToggleEvent onValueChanged = new ToggleEvent();

		bool on;
		ToggleGroup toggleGroup;

		public ToggleGroup group
		{
			get { return toggleGroup; }
			set
			{
				toggleGroup = value;
				if (value != null && on && isActiveAndEnabled)
					value.NotifyToggleOn(this);
			}
		}

		// Setting it invokes onValueChanged when it changes; in an active group the last toggle on
		// stays on, and turning one on turns the others off.
		public bool isOn
		{
			get { return on; }
			set
			{
				if (on == value)
					return;
				on = value;
				if (toggleGroup != null && toggleGroup.isActiveAndEnabled && isActiveAndEnabled
					&& (on || !toggleGroup.AnyTogglesOn()))
				{
					on = true;
					toggleGroup.NotifyToggleOn(this);
				}
				onValueChanged.Invoke(on);
			}
		}
	}

	public class ToggleGroup : UIBehaviour
	{
		// The active and enabled toggles of this group.
		List<Toggle> Toggles()
		{
			List<Toggle> list = new List<Toggle>();
			foreach (Selectable s in Selectable.enabledSelectables)
			{
				Toggle t = s as Toggle;
				if (t != null && t.group == this)
					list.Add(t);
			}
			return list;
		}

		public IEnumerable<Toggle> ActiveToggles()
		{
			return Toggles().FindAll(t => t.isOn);
		}

		public bool AnyTogglesOn()
		{
			return Toggles().Exists(t => t.isOn);
		}

		internal void NotifyToggleOn(Toggle toggle)
		{
			foreach (Toggle t in Toggles())
				if (t != toggle)
					t.isOn = false;
		}
	}

	public class Slider : Selectable
	{
		public enum Direction { LeftToRight, RightToLeft, BottomToTop, TopToBottom }

		public class SliderEvent : UnityEvent<float> { }

		float current;

		public Direction direction { get; set; }
		public SliderEvent onValueChanged { get; set; } = new SliderEvent();

		// Clamped to [0, 1]; onValueChanged on change.
		public virtual float value
		{
			get { return current; }
			set { Set(value); }
		}

		public float normalizedValue
		{
			get { return current; }
			set { Set(value); }
		}

		void Set(float input)
		{
			float v = Mathf.Clamp01(input);
			if (v == current)
				return;
			current = v;
			onValueChanged.Invoke(v);
		}
	}

	public class ScrollRect : UIBehaviour, IScrollHandler
	{
		public RectTransform content { get; set; }
		public RectTransform viewport { get; set; }

		// Held as set (0: left/bottom, 1: right/top); starts at the top.
		public Vector2 normalizedPosition { get; set; } = new Vector2(0f, 1f);

		// Wheel up moves toward the top, by scrollDelta.y content units, clamped.
		public virtual void OnScroll(PointerEventData data)
		{
			if (content == null)
				return;
			RectTransform view = viewport != null ? viewport : transform as RectTransform;
			float hidden = content.rect.height - (view != null ? view.rect.height : 0f);
			if (hidden <= 0f)
				return;
			Vector2 p = normalizedPosition;
			p.y = Mathf.Clamp01(p.y + data.scrollDelta.y / hidden);
			normalizedPosition = p;
		}
	}
}
