/*
 * Checks that texts and input icons follow the current language, the system language and the
 * player's controller. Each test builds GameObjects while they are inactive, fills in their
 * fields, and then activates them, so each component's enable logic sees complete references. The
 * tests then read the resulting Text or TextMeshPro strings, and most of them also check that the
 * engine logged no errors. Tests change the static GlobalOptions language, the keyboard layout and
 * Application.systemLanguage, so the constructor and Dispose put these back to English and QWERTY.
 */
using System.Collections.Generic;
using Rewired;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using UnityEngine.Video;
using Xunit;

// Texts and icons: localization data, localized components, subtitles, input icons.
public class TextsTests : World
{
	/// <summary>
	/// Sets the static options before any component in the test reads them, so each test starts
	/// from English texts and QWERTY bindings whatever ran before it.
	/// </summary>
	public TextsTests()
	{
		GlobalOptions.language = SupportedLanguages.English;
		GlobalOptions.keyboardLayout = KeyboardLayout.QWERTY;
	}

	/// <summary>
	/// Restores the statics after base.Dispose so that a test which switched to French, to another
	/// layout or to a French system language does not affect later tests. The system language is
	/// reset only here, because the constructor never changes it.
	/// </summary>
	public override void Dispose()
	{
		base.Dispose();
		GlobalOptions.language = SupportedLanguages.English;
		GlobalOptions.keyboardLayout = KeyboardLayout.QWERTY;
		Application.systemLanguage = SystemLanguage.English;
	}

	/// <summary>
	/// Creates a new GameObject holding one component of type T, optionally under a parent. The
	/// object is active, so T's Awake and OnEnable run inside AddComponent unless the parent is
	/// inactive.
	/// </summary>
	static T Make<T>(string name, GameObject parent = null) where T : Component
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent.transform);
		return go.AddComponent<T>();
	}

	/// <summary>
	/// Fills every UI reference of the OptionMenu while its holder is inactive, then activates it.
	/// The language dropdown gets English at index 0 and Français at index 1, and the localization
	/// test relies on that order when it sets the value to 1.
	/// </summary>
	static OptionMenu MakeOptionMenu()
	{
		GameObject holder = new GameObject("Options");
		holder.SetActive(false);
		OptionMenu menu = holder.AddComponent<OptionMenu>();
		menu.language = Make<TMP_Dropdown>("Language");
		menu.language.AddOptions(new List<string> { "English", "Français" });
		menu.fullscreen = Make<Toggle>("Fullscreen");
		menu.resolutions = Make<TMP_Dropdown>("Resolutions");
		menu.quality = Make<TMP_Dropdown>("Quality");
		menu.musicVolumeSlider = Make<Slider>("Music");
		menu.crowdVolumeSlider = Make<Slider>("Crowd");
		menu.sfxVolumeSlider = Make<Slider>("SFX");
		menu.tennisMode = Make<Toggle>("Tennis");
		menu.mixer = new AudioMixer();
		holder.SetActive(true);
		return menu;
	}

	[Fact]
	public void LocalizedTextsFollowTheLanguageChosenInTheOptions()
	{
		// Only this menu's language dropdown drives the language change further down.
		OptionMenu options = MakeOptionMenu();
		GameObject holder = new GameObject("Texts");
		// The holder stays inactive until the label key and the button's localizedText and tmpText
		// are all assigned, so both components are enabled only with their key and target text in
		// place.
		holder.SetActive(false);
		TextMeshProUGUI label = holder.AddComponent<TextMeshProUGUI>();
		holder.AddComponent<LocalizedUITextMeshPro>().key = "menu_nav_back";
		ButtonStyleView button = Make<ButtonStyleView>("Button", holder);
		button.localizedText = "menu_nav_continue";
		button.tmpText = button.gameObject.AddComponent<TextMeshProUGUI>();
		holder.SetActive(true);
		// One 0.02 s step lets any per-frame or deferred localization run before the English texts
		// are checked.
		StandIn.Engine.Step(0.02f);
		Assert.Equal("Back", label.text);
		Assert.Equal("Continue", button.tmpText.text);

		// Setting the dropdown to index 1 (Français) fires its change handler. That handler must
		// set GlobalOptions.language and refresh the texts already enabled at once, because no
		// step runs before the asserts.
		options.language.value = 1;
		Assert.Equal(SupportedLanguages.French, GlobalOptions.language);
		Assert.Equal("Retour", label.text);
		Assert.Equal("Continuer", button.tmpText.text);
		Assert.Empty(StandIn.Engine.Errors);
	}

	// The background text is optional.
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void SubtitlesShowTheLineWhoseSpanHoldsTheVideoTime(bool background)
	{
		// Built inactive so the text fields and the subtitle file are set before SubtitlePlayer
		// enables. The test never adds the VideoPlayer fetched below, so it comes with
		// SubtitlePlayer.
		GameObject screen = new GameObject("Screen");
		screen.SetActive(false);
		SubtitlePlayer player = screen.AddComponent<SubtitlePlayer>();
		player.textMeshPro = Make<TextMeshPro>("Subtitle", screen);
		if (background) player.background = Make<TextMeshPro>("Background", screen);
		player.subtitles = ScriptableObject.CreateInstance<SubtitleFile>();
		// Three lines with gaps between them, at 1–2 s, 3–4 s and 5–6 s of video time. Each
		// content is a localization key, not display text.
		player.subtitles.items = new List<SubtitleItem> {
			new SubtitleItem { duration = new MinMax(1, 2), content = "menu_nav_ok" },
			new SubtitleItem { duration = new MinMax(3, 4), content = "menu_nav_back" },
			new SubtitleItem { duration = new MinMax(5, 6), content = "menu_nav_continue" },
		};
		screen.SetActive(true);
		screen.GetComponent<VideoPlayer>().Play();

		// After the 0.5 s offset the text is sampled at 1.5, 2.5, 3.5, 4.5 and 5.5 s. Those times
		// fall inside the first span, in the 2–3 gap, inside the second span, in the 4–5 gap and
		// inside the third span, and the empty strings show that a gap clears the text.
		string[] expected = { "OK", "", "Back", "", "Continuer" };
		StandIn.Engine.Run(0.5f);
		for (int i = 0; i < expected.Length; i++)
		{
			// The language changes to French just before the last sample, so the third line must
			// be translated when it appears; Continuer shows the key is looked up against the
			// current language.
			if (i == 4) GlobalOptions.language = SupportedLanguages.French;
			StandIn.Engine.Run(1f);
			Assert.Equal(expected[i], player.textMeshPro.text);
		}
		// The background copy wraps the same text in a translucent black TextMeshPro mark tag. It
		// is checked only when a background exists, and the case without one must log no error.
		if (background) Assert.Equal("<mark=#00000088>Continuer</mark>", player.background.text);
		Assert.Empty(StandIn.Engine.Errors);
	}

	/// <summary>
	/// Builds an InputIconView with an Image background and a legacy UI Text for the glyph, all
	/// sharing the given look table.
	/// </summary>
	static InputIconView MakeIconView(RewiredIconLookTable table)
	{
		InputIconView view = Make<InputIconView>("Icon");
		view.image = Make<Image>("Background", view.gameObject);
		view.text = Make<Text>("Glyph", view.gameObject);
		view.lookTable = table;
		return view;
	}

	/// <summary>
	/// Builds a look table with an empty keyboard map, the two fonts from Resources, and a template
	/// controller map whose A entry has no glyph. With hardwareMap, a second map keyed to player
	/// 0's joystick gives A a font-icon glyph, and the submit test expects that map to win over the
	/// template.
	/// </summary>
	static RewiredIconLookTable MakeLookTable(bool hardwareMap)
	{
		RewiredIconLookTable table = ScriptableObject.CreateInstance<RewiredIconLookTable>();
		table.keyboardIconMap = ScriptableObject.CreateInstance<KeyboardIconMap>();
		table.glyphTextFont = Resources.Load<Font>("Glyphs");
		table.glyphIconsFont = Resources.Load<Font>("Icons");
		ControllerIconMap template = ScriptableObject.CreateInstance<ControllerIconMap>();
		template.GUID = "83b427e4-086f-47f3-bb06-be266abd1ca5";
		template.inputIcons.Add(new InputControllerIcon { identifierID = (int)XBoxInput.A });
		table.controllerIconMaps.Add(template);
		if (hardwareMap)
		{
			ControllerIconMap pad = ScriptableObject.CreateInstance<ControllerIconMap>();
			// The GUID is read from Rewired's live joystick list, so player 0 must have at least
			// one joystick when the table is built.
			pad.GUID = ReInput.players.GetPlayer(0).controllers.Joysticks[0].hardwareTypeGuid.ToString();
			pad.inputIcons.Add(new InputControllerIcon { identifierID = (int)XBoxInput.A, glyph = new InputGlyph(InputGlyph.InputGlyphMode.FontIcon, "\ue004") });
			table.controllerIconMaps.Add(pad);
		}
		return table;
	}

	/// <summary>
	/// Player ids 4 and 5 resolve to keyboard keys (Space and Return), and player 0 resolves to the
	/// pad. The pad shows the text A in the text font through the template, or the hardware map's
	/// glyph string in the icons font.
	/// </summary>
	[Theory]
	[InlineData(4, false, "Space")]
	[InlineData(5, false, "Return")]
	[InlineData(0, false, "A")]
	[InlineData(0, true, "\ue004")]
	public void SubmitIconIsTheBindingOfThePlayersController(int playerId, bool hardwareMap, string glyph)
	{
		RewiredIconLookTable table = MakeLookTable(hardwareMap);
		InputIconView view = MakeIconView(table);
		// Hidden first, so the Hidden assert proves that enabling the display shows the view
		// again.
		view.Hide();
		GameObject holder = new GameObject("Hint");
		// DisplayInputIconOnEnable acts on enable, so every field is set while the holder is
		// inactive. The icon is then resolved inside SetActive(true), with no engine step.
		holder.SetActive(false);
		DisplayInputIconOnEnable display = holder.AddComponent<DisplayInputIconOnEnable>();
		display.view = view;
		display.playerId = playerId;
		display.actionId = MyInputs.MenuSubmit;
		holder.SetActive(true);

		Assert.Equal(glyph, view.text.text);
		Assert.Same(hardwareMap ? table.glyphIconsFont : table.glyphTextFont, view.text.font);
		Assert.False(view.Hidden);
		// Showing the icon also gives the background image a material named SpriteColorOverlay.
		Assert.Equal("SpriteColorOverlay", view.image.material.name);
		Assert.Empty(StandIn.Engine.Errors);
	}

	[Theory]
	[InlineData(SystemLanguage.English, "A", "W")]
	[InlineData(SystemLanguage.French, "Q", "Z")]
	public void KeyboardLayoutFollowsTheSystemLanguageOnFocus(SystemLanguage system, string left, string up)
	{
		// A RewiredHandler is enabled with a plain GameObject as its prefab, so the focus message
		// below reaches the handler as well as the icons.
		GameObject input = new GameObject("Input");
		input.SetActive(false);
		input.AddComponent<RewiredHandler>().rewiredPrefab = new GameObject("Rewired Input Manager");
		input.SetActive(true);
		RewiredIconLookTable table = MakeLookTable(false);
		InputIconView leftView = MakeIconView(table), upView = MakeIconView(table);
		// The left icon stays inactive until LayoutDependantIcon is attached to it. The up icon
		// uses KeyboardAxisIcon on the positive pole of MenuNavY, which is an axis rather than a
		// button action.
		leftView.gameObject.SetActive(false);
		DisplayInputIconOnEnable leftIcon = leftView.gameObject.AddComponent<DisplayInputIconOnEnable>();
		leftIcon.view = leftView;
		leftIcon.playerId = 4;
		leftIcon.actionId = MyInputs.Left;
		leftView.gameObject.AddComponent<LayoutDependantIcon>().icon = leftIcon;
		KeyboardAxisIcon upIcon = upView.gameObject.AddComponent<KeyboardAxisIcon>();
		upIcon.view = upView;
		upIcon.playerId = 4;
		upIcon.axisId = MyInputs.MenuNavY;
		upIcon.pole = Pole.Positive;
		leftView.gameObject.SetActive(true);
		StandIn.Engine.Step(0.02f);

		// Only the system language changes here. OnApplicationFocus(true) goes to the handler
		// first and then to each icon, so the icons redraw after the layout is updated: English
		// gives A and W, French gives Q and Z.
		Application.systemLanguage = system;
		foreach (GameObject go in new[] { input, leftView.gameObject, upView.gameObject })
			go.SendMessage("OnApplicationFocus", true);
		Assert.Equal(left, leftView.text.text);
		Assert.Equal(up, upView.text.text);
		Assert.Empty(StandIn.Engine.Errors);
	}

	/// <summary>
	/// The slot number is prefixed with P or J, and the sentence carries an ordinal: 1st, 2nd, 3rd
	/// and 4th in English, 1er and 2e in French.
	/// </summary>
	[Theory]
	[InlineData(SupportedLanguages.English, 1, "P1", "Plug in a controller for the 1st player")]
	[InlineData(SupportedLanguages.English, 2, "P2", "Plug in a controller for the 2nd player")]
	[InlineData(SupportedLanguages.English, 3, "P3", "Plug in a controller for the 3rd player")]
	[InlineData(SupportedLanguages.English, 4, "P4", "Plug in a controller for the 4th player")]
	[InlineData(SupportedLanguages.French, 1, "J1", "Branchez une manette pour le 1er joueur")]
	[InlineData(SupportedLanguages.French, 2, "J2", "Branchez une manette pour le 2e joueur")]
	public void LockerTextsCarryTheOrdinalOfTheSlot(SupportedLanguages language, int slot, string number, string noController)
	{
		// The language is set before SetPlayerNumber, which writes both texts straight away.
		GlobalOptions.language = language;
		JoinMenuView view = new JoinMenuView { playerNumber = Make<Text>("Number"), noControllerText = Make<Text>("No controller") };
		view.SetPlayerNumber(slot);
		Assert.Equal(number, view.playerNumber.text);
		Assert.Equal(noController, view.noControllerText.text);
	}

	/// <summary>
	/// Matching ignores case, as FRANÇAIS shows. Any name other than Français, including an
	/// unsupported one such as Deutsch, falls back to English.
	/// </summary>
	[Theory]
	[InlineData("Français", SupportedLanguages.French)]
	[InlineData("FRANÇAIS", SupportedLanguages.French)]
	[InlineData("English", SupportedLanguages.English)]
	[InlineData("Deutsch", SupportedLanguages.English)]
	public void LanguageNameSelectsFrenchOrElseEnglish(string name, SupportedLanguages language)
	{
		Assert.Equal(language, name.FromString());
	}

	[Fact]
	public void EveryKeyTheCodeNamesHasBothTextsAndAMissingKeyGivesNothing()
	{
		// Every listed key must give non-empty text in both languages. GetText takes the language
		// as an argument, so this check does not depend on GlobalOptions.
		string[] keys = { "menu_nav_ok", "menu_nav_back", "menu_nav_continue", "menu_game_mbox_1",
			"menu_join_locker_mbox_1", "menu_join_locker_mbox_2", "menu_join_locker_no_controller", "player_first_letter",
			"ordinal_suffix_default", "ordinal_suffix_1", "ordinal_suffix_2", "ordinal_suffix_3", "unplug_gamepad", "unplug_keyboard" };
		foreach (string key in keys)
		{
			Assert.NotEmpty(Localization.GetText(key, SupportedLanguages.English));
			Assert.NotEmpty(Localization.GetText(key, SupportedLanguages.French));
		}
		// The stored French no-controller text keeps an XXX token, which the formatted sentence in
		// the locker test no longer shows.
		Assert.Contains("XXX", Localization.GetText("menu_join_locker_no_controller", SupportedLanguages.French));

		GameObject holder = new GameObject("Label");
		holder.SetActive(false);
		Text text = holder.AddComponent<Text>();
		// Preset to stale so the assert proves LocalizedUIText overwrote it; an unknown key gives
		// an empty string.
		text.text = "stale";
		holder.AddComponent<LocalizedUIText>().key = "no_such_key";
		holder.SetActive(true);
		Assert.Equal("", text.text);
	}
}
