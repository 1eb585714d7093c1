using System;
using System.Collections.Generic;
using System.Reflection;
using Rewired;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

// Builds the objects a menu scene holds, as the inspector would have them, and drives players.
public static class MenuScenes
{
	// A root left inactive until the test activates it, so every field is set before Awake runs.
	public static GameObject Root(string name)
	{
		GameObject root = new GameObject(name, typeof(RectTransform));
		root.SetActive(false);
		return root;
	}

	public static GameObject Child(Transform parent, string name)
	{
		GameObject go = new GameObject(name, typeof(RectTransform));
		go.transform.SetParent(parent, false);
		return go;
	}

	public static T Add<T>(Component parent, string name = null, float y = 0) where T : Component
	{
		GameObject go = Child(parent.transform, name ?? typeof(T).Name);
		go.transform.localPosition = new Vector3(0, y, 0);
		return go.AddComponent<T>();
	}

	// A canvas holding the menu, with its input module (EventSystem) for these Rewired players.
	public static T Menu<T>(params int[] players) where T : Menu
	{
		GameObject root = Root(typeof(T).Name);
		root.AddComponent<Canvas>();
		root.AddComponent<GraphicRaycaster>();
		root.AddComponent<CanvasGroup>();
		T menu = root.AddComponent<T>();
		menu.inputModule = Add<MenuInputModule>(menu, "Input");
		menu.inputModule.playerID = players.Length > 0 ? players : new[] { 0, 4 };
		return menu;
	}

	// Every unset public field gets what the scene gives it: a child carrying the component, a blank
	// asset, a new serializable value (filled in turn). Menus and input modules are built by the tests.
	public static T Fill<T>(T c, int depth = 3) where T : Component
	{
		Fill(c, c.transform, depth);
		return c;
	}

	static void Fill(object o, Transform at, int depth)
	{
		foreach (FieldInfo f in o.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			object v = f.GetValue(o);
			Type t = f.FieldType;
			bool serializable = t.IsClass && (t.Attributes & TypeAttributes.Serializable) != 0 && !typeof(Object).IsAssignableFrom(t)
				&& t != typeof(string) && !t.IsArray && !t.IsGenericType;
			if (serializable && v != null && depth > 0) Fill(v, at, depth - 1);
			if ((v is Object uo) ? uo : v != null) continue;
			if (typeof(Menu).IsAssignableFrom(t) || t == typeof(MenuInputModule) || t.IsAbstract) continue;
			object n = null;
			if (t == typeof(GameObject)) n = Child(at, f.Name);
			else if (t == typeof(Transform) || t == typeof(RectTransform)) n = Child(at, f.Name).transform;
			else if (typeof(Component).IsAssignableFrom(t))
			{
				n = Child(at, f.Name).AddComponent(t);
				if (depth > 0) Fill(n, ((Component)n).transform, depth - 1);
			}
			else if (typeof(ScriptableObject).IsAssignableFrom(t)) n = ScriptableObject.CreateInstance(t);
			else if (typeof(Object).IsAssignableFrom(t)) n = Activator.CreateInstance(t, true);
			else if (serializable && depth > 0)
			{
				n = Activator.CreateInstance(t);
				Fill(n, at, depth - 1);
			}
			if (n != null) f.SetValue(o, n);
		}
	}

	// The Core scene's transition, kept across scene loads.
	public static SceneST Core()
	{
		GameObject root = Root("SceneST");
		SceneST st = root.AddComponent<SceneST>();
		st.transitionEasing = new AnimationCurve(new Keyframe(0, 0, 1, 1), new Keyframe(1, 1, 1, 1));
		Fill(st);
		root.SetActive(true);
		return st;
	}

	// The scene's message box, hidden until opened, answered by every player.
	public static MessageBox Box()
	{
		MessageBoxOptionButton option = Add<MessageBoxOptionButton>(Root("Prefabs").transform);
		option.button = option.gameObject.AddComponent<Button>();
		option.button.navigation = new Navigation { mode = Navigation.Mode.Explicit };
		option.styleView = option.gameObject.AddComponent<ButtonStyleView>();
		option.styleView.button = option.button;
		option.styleView.tmpText = Add<TextMeshProUGUI>(option);
		MessageBox box = Menu<MessageBox>(0, 1, 2, 3, 4, 5);
		box.priority = 10;
		box.optionPrefab = option;
		box.module = box.inputModule;
		box.canvas = box.GetComponent<Canvas>();
		Fill(box).gameObject.SetActive(true);
		return box;
	}

	public static ToasterSkinList Skins(int count)
	{
		GameObject models = Root("Skin models");
		ToasterSkinList list = ScriptableObject.CreateInstance<ToasterSkinList>();
		list.skins = new ToasterSkin[count];
		for (int i = 0; i < count; i++)
		{
			ToasterSkin skin = list.skins[i] = ScriptableObject.CreateInstance<ToasterSkin>();
			skin.firstName = "Name" + i;
			skin.lastName = "Last" + i;
			skin.aliasLocalized = "alias" + i;
			skin.team = i % 2 == 0 ? PlayerTeam.LeftTeam : PlayerTeam.RightTeam;
			skin.skinModel = Add<ToasterModelInfos>(models.transform);
		}
		return list;
	}

	public static GamePlayerConfig[] Configs(int count)
	{
		GamePlayerConfig[] configs = new GamePlayerConfig[count];
		for (int i = 0; i < count; i++)
		{
			configs[i] = ScriptableObject.CreateInstance<GamePlayerConfig>();
			configs[i].color = (ToasterColor)i;
		}
		return configs;
	}

	// Players given as (Rewired id, skin index) have joined and hold that skin.
	public static GamePlayerConfig[] Joined(ToasterSkinList skins, params (int id, int skin)[] players)
	{
		GamePlayerConfig[] configs = Configs(4);
		for (int i = 0; i < players.Length; i++)
		{
			configs[i].joined = true;
			configs[i].playerID = players[i].id;
			configs[i].toasterSkin = skins.skins[players[i].skin];
		}
		return configs;
	}

	// The locker room: one slot per config, its character picker inside the box shown once joined.
	public static JoinMenu Join(ToasterSkinList skins, GamePlayerConfig[] configs)
	{
		JoinMenu menu = Menu<JoinMenu>();
		menu.gameObject.AddComponent<JoinMenuInputs>();
		menu.nextMenu = "Menu Game";
		menu.skins = skins;
		menu.slots = new JoinMenuSlot[configs.Length];
		for (int i = 0; i < configs.Length; i++)
		{
			JoinMenuSlot slot = menu.slots[i] = Fill(Add<JoinMenuSlot>(menu, "Slot " + i), 5);
			slot.playerConfig = slot.characterNav.playerConfig = configs[i];
			slot.displayedSkin = null;
			slot.characterNav.skinList = skins;
			TweenBetweenPoints cancelIcon = slot.characterNav.view.cancelIcon;
			cancelIcon.points.AddRange(new[] { Vector3.zero, Vector3.up });
			cancelIcon.gameObject.AddComponent<CanvasGroup>();
			cancelIcon.gameObject.AddComponent<TweenAlphaCanvasGroup>();
			slot.characterNav.transform.SetParent(slot.view.persoSelectBox.transform, false);
			slot.view.singleChoice.transform.SetParent(Child(slot.transform, "Join prompt").transform, false);
			slot.view.doubleChoiceKeyboard.transform.SetParent(Child(slot.transform, "Join prompt 2").transform, false);
		}
		Fill(menu);
		Parts.Icons(menu.gameObject);
		return menu;
	}

	// The main game menu with the menus it opens (teams, options, how to play), all closed.
	public static MainGameMenu MainGame(GamePlayerConfig[] configs)
	{
		MainGameMenu menu = Menu<MainGameMenu>();
		menu.startMatchButton = Add<Button>(menu, "Start", 0);
		menu.minigamesButton = Add<Button>(menu, "Minigames", -100);
		menu.tutorialButton = Add<Button>(menu, "How to play", -200);
		menu.optionButton = Add<Button>(menu, "Options", -300);
		menu.inputModule.firstSelected = menu.startMatchButton;
		menu.configs = configs;
		menu.teamMenu = Teams(configs);
		menu.optionMenu = Options();
		menu.howToPlayMenu = HowTo();
		return Fill(menu);
	}

	public static TeamMenu Teams(GamePlayerConfig[] configs)
	{
		TeamMenu menu = Menu<TeamMenu>();
		menu.priority = 1;
		menu.gameObject.AddComponent<TeamMenuInputs>().menu = menu;
		menu.slots = Array.ConvertAll(configs, c => Fill(Add<TeamMenuSlot>(menu)));
		for (int i = 0; i < configs.Length; i++) menu.slots[i].playerConfig = configs[i];
		menu.view.slotSpacingX = 200;
		menu.view.slotUpYPos = 100;
		menu.view.slotDownYPos = -100;
		return Fill(menu);
	}

	public static OptionMenu Options()
	{
		OptionMenu menu = Menu<OptionMenu>();
		menu.priority = 2;
		menu.language = Add<TMP_Dropdown>(menu, "Language", 0);
		menu.language.AddOptions(new List<string> { "English", "Français" });
		menu.fullscreen = Add<Toggle>(menu, "Fullscreen", -100);
		menu.resolutions = Add<TMP_Dropdown>(menu, "Resolution", -200);
		menu.quality = Add<TMP_Dropdown>(menu, "Quality", -300);
		menu.quality.AddOptions(new List<string>(QualitySettings.names));
		menu.musicVolumeSlider = Add<Slider>(menu, "Music", -400);
		menu.crowdVolumeSlider = Add<Slider>(menu, "Crowd", -500);
		menu.sfxVolumeSlider = Add<Slider>(menu, "SFX", -600);
		menu.resolutionChoices.Add(new OptionMenu.ResolutionChoice(1280, 720));
		menu.resolutionChoices.Add(new OptionMenu.ResolutionChoice(1920, 1080));
		menu.mixer = Resources.Load<AudioMixer>("MainMixer");
		menu.inputModule.firstSelected = menu.language;
		return Fill(menu);
	}

	// The how-to-play menu and the room's TV, whose screen leaves through an exit state that reports its end.
	public static HowToPlay HowTo()
	{
		HowToPlay menu = Fill(Menu<HowToPlay>());
		menu.priority = 1;
		menu.screen.GetComponent<Animator>().AddBehaviour(ScriptableObject.CreateInstance<AnimatorStateEventHolder>());
		Transform tv = new GameObject("TV").transform;
		foreach (Component part in new Component[] { menu.screen, menu.screenLight, menu.screenMeshRenderer })
			part.transform.SetParent(tv, false);
		return menu;
	}

	public static Player Player(int id) => ReInput.players.GetPlayer(id);

	// A player's button pressed, and the frames it takes to be read.
	public static void Press(int player, int action, int frames = 2)
	{
		Player(player).StandInPress(action);
		Step(frames);
	}

	// A stick pushed for a frame, then back to rest.
	public static void Push(int player, int axis, float value)
	{
		Player(player).StandInSetAxis(axis, value);
		Step(2);
		Player(player).StandInSetAxis(axis, 0);
		Step(1);
	}

	// The mouse over an object, clicked.
	public static void Click(GameObject target)
	{
		GraphicRaycaster.StandInPointerOver = target;
		Input.StandInPress(KeyCode.Mouse0);
		Step(2);
	}

	// A player opens a dropdown with submit and clicks one of its items.
	public static void Choose(int player, TMP_Dropdown dropdown, int item)
	{
		Press(player, MyInputs.MenuSubmit);
		Click(dropdown.transform.Find("Dropdown List").GetChild(item).gameObject);
	}

	public static void Step(int frames = 1)
	{
		for (int i = 0; i < frames; i++) StandIn.Engine.Step(1 / 60f);
	}

	// Nothing the game ran threw or logged an error.
	public static void NoErrors() => Xunit.Assert.True(StandIn.Engine.Errors.Count == 0, string.Join("\n", StandIn.Engine.Errors));

	public static string Loaded => SceneManager.GetActiveScene().name;

	// A scene change through SceneST: the screen covers, the scene loads, the screen reveals.
	public static void Transition() => StandIn.Engine.Run(1.5f);
}
