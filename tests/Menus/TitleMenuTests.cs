/*
 * Checks the title menu. Options opens and cancel returns, and Exit sets the engine's quit
 * request. Start covers the screen while Main is still loaded, then loads Menu Join at full cover
 * and reveals it. A second test loads while time scale is 0 and checks that the reveal still
 * completes and the next load goes through.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static MenuScenes;

public class TitleMenuTests : World
{
	[Fact]
	public void OptionsOpenAndCloseExitQuitsStartCoversTheScreenAndLoadsJoin()
	{
		SceneST st = Core();
		StartMenu menu = Menu<StartMenu>();
		menu.startButton = Add<Button>(menu, "Start", 0);
		menu.optionButton = Add<Button>(menu, "Options", -100);
		menu.creditsButton = Add<Button>(menu, "Credits", -200);
		menu.exitButton = Add<Button>(menu, "Exit", -300);
		menu.optionMenu = Menu<MenuOneShot>();
		menu.optionMenu.priority = 1;
		menu.inputModule.firstSelected = menu.startButton;
		Fill(menu).gameObject.SetActive(true);
		Step(2);

		Push(0, MyInputs.MenuNavY, -1);
		Press(0, MyInputs.MenuSubmit);
		Assert.Same(menu.optionMenu, global::Menu.Current);
		Press(0, MyInputs.MenuCancel);
		Assert.Same(menu, global::Menu.Current);

		// From Options, two pushes down pass Credits and reach Exit.
		Push(4, MyInputs.MenuNavY, -1);
		Push(4, MyInputs.MenuNavY, -1);
		Press(4, MyInputs.MenuSubmit);
		Assert.True(StandIn.Engine.QuitRequested);

		// Three pushes up from Exit return to Start.
		for (int i = 0; i < 3; i++) Push(0, MyInputs.MenuNavY, 1);
		Press(0, MyInputs.MenuSubmit, 10);
		// Partway through the cover, _Progress lies strictly between 0 and 1 and the old scene is
		// still loaded.
		float covering = st.transitionMaterial.GetFloat("_Progress");
		Assert.InRange(covering, 0.01f, 0.99f);
		Assert.Equal("Main", Loaded);

		StandIn.Engine.Run(0.45f);
		Assert.Equal("Menu Join", Loaded);
		Assert.Equal(1f, st.transitionMaterial.GetFloat("_Progress"));
		// The menu is gone after the load while st survives it.
		Assert.True(menu == null && st != null);
		Transition();
		Assert.Equal(0f, st.transitionMaterial.GetFloat("_Progress"));
		NoErrors();
	}

	[Fact]
	public void ALoadWhileTimeStandsStillRevealsTheSceneAndLetsTheNextLoadThrough()
	{
		SceneST st = Core();
		// With time scale at 0, the reveal and the second load must still complete.
		Time.timeScale = 0f;
		SceneST.LoadScene("Menu Game");
		Transition();
		Assert.Equal("Menu Game", Loaded);
		Assert.Equal(0f, st.transitionMaterial.GetFloat("_Progress"));
		SceneST.LoadScene("Menu Start");
		Transition();
		Assert.Equal("Menu Start", Loaded);
		NoErrors();
	}
}
