/*
 * Makes a Toggle act like a radio button: when it turns on, at Start or on a later change, every
 * other active toggle in its group is switched off.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Toggle))]
public class ToggleRadioButtons : MonoBehaviour
{
	Toggle toggle;
	public Toggle Toggle { get { return toggle; } }

	void Start()
	{
		toggle = GetComponent<Toggle>();
		SetOtherTogglesInactive(toggle.isOn);
		toggle.onValueChanged.AddListener(OnToggleChanged);
	}

	public void OnToggleChanged(bool val)
	{
		SetOtherTogglesInactive(val);
	}

	void SetOtherTogglesInactive(bool val)
	{
		// Turning off, or having no group, does nothing, so the others switching off through this
		// call return without effect.
		if (val && toggle.group != null)
		{
			foreach (var other in toggle.group.ActiveToggles())
			{
				if (other != toggle)
				{
					other.isOn = false;
				}
			}
		}
	}
}
