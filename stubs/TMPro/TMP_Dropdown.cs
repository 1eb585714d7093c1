// Stand-in for TextMesh Pro's dropdown (TextMesh Pro is not available here): keeps its options and
// value, shows the chosen option's text in its caption, and while shown holds a list of item Toggles
// ("Item <index>: <text>") under a "Dropdown List" child, the current one selected; choosing an item
// sets the value and hides the list. Nothing is drawn.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace TMPro
{
	public class TMP_Dropdown : Selectable
	{
		public class OptionData
		{
			public string text;

			public OptionData()
			{
			}

			public OptionData(string text)
			{
				this.text = text;
			}
		}

		public class DropdownEvent : UnityEvent<int>
		{
		}

		public TMP_Text captionText;
		public List<OptionData> options = new List<OptionData>();
		public DropdownEvent onValueChanged = new DropdownEvent();

		int _value;
		GameObject list;

		/// <summary>Setting it clamps to the options, shows it and raises onValueChanged when it
		/// changes; with no options it stays as it is.</summary>
		public int value
		{
			get { return _value; }
			set
			{
				if (value == _value || options.Count == 0) return;
				_value = Mathf.Clamp(value, 0, options.Count - 1);
				RefreshShownValue();
				onValueChanged.Invoke(_value);
			}
		}

		public void ClearOptions()
		{
			options.Clear();
			_value = 0;
			RefreshShownValue();
		}

		public void AddOptions(List<string> texts)
		{
			foreach (string t in texts) options.Add(new OptionData(t));
			RefreshShownValue();
		}

		public void RefreshShownValue()
		{
			if (captionText == null) return;
			captionText.text = options.Count > 0 ? options[Mathf.Clamp(_value, 0, options.Count - 1)].text : "";
		}

		public void Show()
		{
			if (list != null || options.Count == 0) return;
			list = new GameObject("Dropdown List");
			list.transform.SetParent(transform, false);
			GameObject current = null;
			for (int i = 0; i < options.Count; i++)
			{
				GameObject item = new GameObject("Item " + i + ": " + options[i].text);
				item.transform.SetParent(list.transform, false);
				Toggle toggle = item.AddComponent<Toggle>();
				toggle.isOn = i == _value;
				int index = i;
				toggle.onValueChanged.AddListener(on => OnSelectItem(index));
				if (i == _value) current = item;
			}
			if (EventSystem.current != null) EventSystem.current.SetSelectedGameObject(current);
		}

		public void Hide()
		{
			if (list == null) return;
			if (EventSystem.current != null && EventSystem.current.currentSelectedGameObject != null
				&& EventSystem.current.currentSelectedGameObject.transform.parent == list.transform)
			{
				EventSystem.current.SetSelectedGameObject(gameObject);
			}
			Destroy(list);
			list = null;
		}

		void OnSelectItem(int index)
		{
			value = index;
			Hide();
		}
	}
}
