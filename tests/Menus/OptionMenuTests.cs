/*
 * Checks the options menu against saved prefs and the main mixer. A first session changes
 * language, full screen, resolution, quality and music volume through menu input. The engine is
 * then reset and the GlobalOptions static constructor rerun, and the menu opened again must show
 * the same choices. A theory checks the slider-to-decibel conversion both ways, and that a saved
 * volume reaches the mixer on load.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using Xunit;
using static MenuScenes;

public class OptionMenuTests : World
{
	/// <summary>
	/// Each name is read both as an exposed mixer parameter and as a player prefs key.
	/// </summary>
	static readonly string[] volumes = { "C_Music_Vol", "C_Crowd_Vol", "C_SFX_Vol" };

	/// <summary>
	/// The session test leaves the static language on French, so it is set back to English before
	/// later tests run.
	/// </summary>
	public override void Dispose()
	{
		GlobalOptions.language = SupportedLanguages.English;
		base.Dispose();
	}

	// The mixer asset as a new session finds it.
	static AudioMixer Mixer()
	{
		AudioMixer mixer = Resources.Load<AudioMixer>("MainMixer");
		// Zeroing every listed volume means any decibel value read afterwards was written by the
		// code under test.
		foreach (string key in volumes) mixer.SetFloat(key, 0);
		return mixer;
	}

	static OptionMenu Open()
	{
		OptionMenu menu = Options();
		// The Back label carries a localisation key, so a language change shows in its text.
		LocalizedUIText back = Add<Text>(menu, "Back").gameObject.AddComponent<LocalizedUIText>();
		back.key = "menu_nav_back";
		menu.OpenNewMenu();
		Step(2);
		return menu;
	}

	[Fact]
	public void PlayersSetEachOptionAndTheNextSessionReadsThemBack()
	{
		AudioMixer mixer = Mixer();
		PlayerPrefs.SetFloat("C_Crowd_Vol", 0.2f);
		OptionMenu menu = Open();
		// Music has no saved value and opens at 1, while crowd opens at its saved 0.2.
		Assert.Equal((1f, 0.2f), (menu.musicVolumeSlider.value, menu.crowdVolumeSlider.value));

		Choose(0, menu.language, 1);
		Assert.Equal((SupportedLanguages.French, "Retour"), (GlobalOptions.language, menu.GetComponentInChildren<Text>().text));
		// Each push down moves one row, from language to full screen, resolutions, quality and
		// then the music slider.
		Push(0, MyInputs.MenuNavY, -1);
		Press(0, MyInputs.MenuSubmit);
		Assert.False(Screen.fullScreen);
		Push(0, MyInputs.MenuNavY, -1);
		Choose(0, menu.resolutions, 0);
		Assert.Equal((1280, 720), (Screen.width, Screen.height));
		Push(0, MyInputs.MenuNavY, -1);
		Choose(0, menu.quality, 0);
		Assert.Equal(0, QualitySettings.GetQualityLevel());
		Push(4, MyInputs.MenuNavY, -1);
		// One push left takes the music slider from 1 to 0.9. Both the mixer and the saved pref
		// must then hold that value.
		Push(4, MyInputs.MenuNavX, -1);
		mixer.GetFloat("C_Music_Vol", out float db);
		Assert.Equal(OptionMenu.RangeToDecibel(0.9f), db, 4);
		Assert.Equal(0.9f, PlayerPrefs.GetFloat("C_Music_Vol"), 4);
		Press(4, MyInputs.MenuCancel);
		Assert.False(menu.gameObject.activeSelf);


		StandIn.Engine.Reset();
		// Rerunning the type initializer resets the GlobalOptions statics, so the French read back
		// here comes from what was saved.
		typeof(GlobalOptions).TypeInitializer.Invoke(null, null);
		mixer = Mixer();
		menu = Open();
		Assert.Equal((SupportedLanguages.French, 1), (GlobalOptions.language, menu.language.value));
		Assert.Equal((0.9f, 0.2f), (menu.musicVolumeSlider.value, menu.crowdVolumeSlider.value), new Near());
		mixer.GetFloat("C_Crowd_Vol", out db);
		Assert.Equal(OptionMenu.RangeToDecibel(0.2f), db, 4);
		NoErrors();
	}

	// Slider range 0..1 to mixer decibels (log base 5), back again, and the saved value applied at load.
	[Theory]
	[InlineData(0f, -80f)]
	[InlineData(1f, 0f)]
	[InlineData(0.2f, -20f)]
	[InlineData(0.04f, -40f)]
	public void VolumesConvertBothWaysAndSavedOnesReachTheMixer(float range, float decibels)
	{
		// The volume works out as 20·log5(range): 0.2 is 5⁻¹, giving -20 dB, and 0.04 is 5⁻²,
		// giving -40. A range of 0 maps to the -80 floor.
		Assert.Equal(decibels, OptionMenu.RangeToDecibel(range), 3);
		Assert.Equal(range, OptionMenu.DecibelToRange(decibels), 3);
		AudioMixer mixer = Mixer();
		PlayerPrefs.SetFloat("C_SFX_Vol", range);
		GlobalOptions.LoadAllAudioOptions();
		mixer.GetFloat("C_SFX_Vol", out float db);
		Assert.Equal(decibels, db, 3);
	}

	class Near : System.Collections.Generic.IEqualityComparer<(float, float)>
	{
		/// <summary>
		/// Both items must lie within 1e-4, since the saved volumes come back as floats.
		/// GetHashCode returns 0 so that only Equals decides.
		/// </summary>
		public bool Equals((float, float) a, (float, float) b) => Mathf.Abs(a.Item1 - b.Item1) < 1e-4f && Mathf.Abs(a.Item2 - b.Item2) < 1e-4f;
		public int GetHashCode((float, float) a) => 0;
	}
}
