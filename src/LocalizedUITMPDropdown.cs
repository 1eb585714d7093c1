/*
 * Replaces each dropdown option's label with the localized text for the matching key, on enable
 * and on each language change. Option i takes key i, so the dropdown needs at least as many
 * options as keys.
 */
using UnityEngine;

public class LocalizedUITMPDropdown : MonoBehaviour {

	TMPro.TMP_Dropdown dropdown;

	public string[] options;

	void OnEnable()
	{
		ApplyText();
		GlobalOptions.OnLanguageChange += ApplyText;
	}

	void OnDisable()
	{
		GlobalOptions.OnLanguageChange -= ApplyText;
	}

	void Awake()
	{
		dropdown = GetComponent<TMPro.TMP_Dropdown>();
	}

	public void ApplyText()
	{
		for(int i=0; i<options.Length; i++) {
			dropdown.options[i].text = Localization.GetText(options[i]);
			dropdown.RefreshShownValue();
		}
	}
}
