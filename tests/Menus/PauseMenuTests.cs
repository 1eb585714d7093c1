/*
 * Builds a match with a time scale manager, a Rewired handler, the pause menu and a pause manager
 * holding the main mixer and a Steam overlay watcher. Pausing must set time scale to 0 and the
 * PauseLowPass cutoff to 200, and cancelling must restore 1 and 22000. An open overlay freezes
 * time until it closes. Unplugging player 0's pad pauses the game and shows a box with the
 * localised unplug text. The test then opens and closes options and picks Restart or Exit.
 */
using Rewired;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using Xunit;
using static MenuScenes;

public class PauseMenuTests : World
{
	/// <summary>
	/// Here downs is the button index from Resume: 1 is Restart and 3 is Exit. After Options at 2,
	/// the loop adds the pushes beyond 2, or a single push up returns to Restart.
	/// </summary>
	[Theory]
	[InlineData(1, "Classic Match")]
	[InlineData(3, "Menu Game")]
	public void PauseFreezesAndMufflesUnpluggingOrTheOverlayFreezeTooAndTheMenuLeaves(int downs, string scene)
	{
		Core();
		SteamManager.StandInStart();
		Add<TimeScaleManager>(Root("Match").transform).transform.parent.gameObject.SetActive(true);
		RewiredHandler handler = Add<RewiredHandler>(Root("Rewired").transform);
		handler.rewiredPrefab = Root("Rewired Input Manager");
		handler.transform.parent.gameObject.SetActive(true);
		PauseMenu pause = Menu<PauseMenu>();
		pause.resumeButton = Add<Button>(pause, "Resume", 0);
		pause.resumeButton.image = pause.resumeButton.gameObject.AddComponent<Image>();
		pause.resumeButton.gameObject.AddComponent<ButtonColorSelect>().button = pause.resumeButton;
		pause.restartButton = Add<Button>(pause, "Restart", -100);
		pause.optionButton = Add<Button>(pause, "Options", -200);
		pause.exitButton = Add<Button>(pause, "Exit", -300);
		pause.inputModule.firstSelected = pause.resumeButton;
		pause.optionMenu = Options();
		PauseManager manager = pause.pauseManager = Add<PauseManager>(Root("Pause").transform);
		manager.pauseMenu = Fill(pause);
		AudioMixer mixer = manager.mixer = Resources.Load<AudioMixer>("MainMixer");
		manager.transform.parent.gameObject.AddComponent<PauseOnSteamOverlay>();
		manager.transform.parent.gameObject.SetActive(true);
		MessageBox box = Box();
		ReInput.players.GetPlayer(0).isPlaying = true;
		Step(2);

		Press(0, MyInputs.MenuPause);
		Assert.Equal((0f, true), (Time.timeScale, pause.gameObject.activeSelf));
		mixer.GetFloat("PauseLowPass", out float cutoff);
		Assert.Equal(200f, cutoff);
		Press(4, MyInputs.MenuCancel);
		mixer.GetFloat("PauseLowPass", out cutoff);
		Assert.Equal((1f, false, 22000f), (Time.timeScale, pause.gameObject.activeSelf, cutoff));

		SteamManager.StandInSetOverlay(true);
		Step(2);
		Assert.Equal(0f, Time.timeScale);
		SteamManager.StandInSetOverlay(false);
		Step(2);
		Assert.Equal(1f, Time.timeScale);

		ReInput.StandInUnplug(0);
		Step(2);
		Assert.Equal((0f, true), (Time.timeScale, pause.gameObject.activeSelf));
		Assert.Same(box, Menu.Current);
		// The expected text is read through Localization, so the check holds in any current
		// language.
		Assert.Equal(Localization.GetText("unplug_gamepad"), box.textBox.text);
		Press(4, MyInputs.MenuSubmit);
		Assert.Same(pause, Menu.Current);

		// Two pushes down from the Resume button reach Options.
		Push(4, MyInputs.MenuNavY, -1);
		Push(4, MyInputs.MenuNavY, -1);
		Press(4, MyInputs.MenuSubmit);
		Assert.Same(pause.optionMenu, Menu.Current);
		Press(4, MyInputs.MenuCancel);
		Assert.Same(pause, Menu.Current);
		for (int i = 2; i < downs; i++) Push(4, MyInputs.MenuNavY, -1);
		if (downs < 2) Push(4, MyInputs.MenuNavY, 1);
		Press(4, MyInputs.MenuSubmit);
		Transition();
		Assert.Equal(scene, Loaded);
		NoErrors();
	}
}
