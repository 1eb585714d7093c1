using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;

/// <summary>
/// Options shared by every scene, held for the session. The option menu saves them in PlayerPrefs;
/// the language and the volumes are read back here.
/// </summary>
public static class GlobalOptions
{
	const string mixerPath = "MainMixer";
	static readonly string[] volumeKeys = { "C_Music_Vol", "C_Crowd_Vol", "C_SFX_Vol" };

	/// <summary>
	/// Raised by whoever changes the language, once the new one is set.
	/// </summary>
	public static UnityAction OnLanguageChange;
	public static bool tennisMode;

	public static SupportedLanguages language { get; set; } = (SupportedLanguages)PlayerPrefs.GetInt("C_Language", (int)Application.systemLanguage.ToSupportedLanguage());
	public static KeyboardLayout keyboardLayout { get; set; } = GetKeyboardLayout();

	public static KeyboardLayout GetKeyboardLayout()
	{
		return Application.systemLanguage == SystemLanguage.French ? KeyboardLayout.AZERTY : KeyboardLayout.QWERTY;
	}

	/// <summary>
	/// Applies each saved volume (0..1 in PlayerPrefs) to the mixer parameter of the same name, in
	/// decibels; volumes never saved keep the mixer's value.
	/// </summary>
	public static void LoadAllAudioOptions()
	{
		AudioMixer mixer = Resources.Load<AudioMixer>(mixerPath);
		foreach (string key in volumeKeys)
		{
			if (PlayerPrefs.HasKey(key))
				mixer.SetFloat(key, OptionMenu.RangeToDecibel(PlayerPrefs.GetFloat(key)));
		}
	}
}
