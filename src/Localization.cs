/*
 * Loads a JSON table of per-key English and French strings from the "localization" resource on
 * first use, and looks up text by key in the current or a given language. Extension helpers map
 * system languages and language names onto the supported set.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json;

public static class Localization {
	public static Dictionary<string, LocalizedTextItem> dico = new Dictionary<string, LocalizedTextItem>();

	static Localization()
	{
		dico = JsonConvert.DeserializeObject<Dictionary<string, LocalizedTextItem>>(Resources.Load<TextAsset>("localization").text);
	}

	public static string GetText(string key)
	{
		return GetText(key,GlobalOptions.language);
	}

	public static string GetText(string key, SupportedLanguages language)
	{
		// A missing key yields an empty string instead of throwing.
		if(dico.ContainsKey(key))
		{
			return dico[key].FromLanguage(language);
		}
		else
		{
			return "";
		}
	}
}

public static class SupportedLanguagesExtensions {

	public static SupportedLanguages ToSupportedLanguage(this SystemLanguage sl)
	{
		// French system languages map to French; every other language falls back to English.
		switch(sl)
		{
		case SystemLanguage.French:
			return SupportedLanguages.French;
		default:
			return SupportedLanguages.English;
		};
	}

	public static SupportedLanguages FromString(this string s)
	{
		// The name is lowercased before comparison, so any casing of the French name matches;
		// every other string falls back to English.
		switch(s.ToLower())
		{
		case "français": return SupportedLanguages.French;
		default: return SupportedLanguages.English;
		}
	}
}

[System.Serializable]
public class LocalizedTextItem {
	public string english, french;

	public string FromLanguage(SupportedLanguages language)
	{
		switch(language) {
		case SupportedLanguages.English:
			return english;
		case SupportedLanguages.French:
			return french;
		default:
			return "";
		}
	}
}
