/*
 * Shows the localized text for its key on a TextMesh when enabled and again on each global
 * language change; subclasses override ApplyText to target other text types.
 */
using UnityEngine;

public class LocalizedComponent : MonoBehaviour {
	public string key;

	void OnEnable()
	{
		ApplyText();
		GlobalOptions.OnLanguageChange += ApplyText;
	}

	void OnDisable()
	{
		GlobalOptions.OnLanguageChange -= ApplyText;
	}

	public string GetText()
	{
		return Localization.GetText(key, GlobalOptions.language);
	}

	public virtual void ApplyText()
	{
		GetComponent<TextMesh>().text = Localization.GetText(key, GlobalOptions.language);
	}
}
