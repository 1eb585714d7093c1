/*
 * Checks that the main game menu opens Options and How to play over itself and returns to itself
 * on Cancel. It also checks that backing out of the menu asks through the message box first.
 */
using UnityEngine;
using Xunit;
using static MenuScenes;

public class MainGameMenuTests : World
{
	[Theory]
	[InlineData(true, "Menu Join")]
	[InlineData(false, "Menu Minigames")]
	public void OptionsAndHowToPlayOpenOverItAndBackAsksFirst(bool back, string scene)
	{
		Core();
		MainGameMenu menu = MainGame(Joined(Skins(2), (0, 0), (4, 1)));
		MessageBox box = Box();
		menu.gameObject.SetActive(true);
		Step(2);

		// Three steps down from Start reach Options; one step up then reaches How to play.
		for (int i = 0; i < 3; i++) Push(0, MyInputs.MenuNavY, -1);
		Press(0, MyInputs.MenuSubmit);
		Assert.Same(menu.optionMenu, Menu.Current);
		Press(4, MyInputs.MenuCancel);
		Assert.Same(menu, Menu.Current);
		Push(0, MyInputs.MenuNavY, 1);
		Press(0, MyInputs.MenuSubmit);
		Assert.Same(menu.howToPlayMenu, Menu.Current);
		Press(4, MyInputs.MenuCancel);
		Assert.Same(menu, Menu.Current);

		Press(4, MyInputs.MenuCancel);
		Assert.Same(box, Menu.Current);
		// In the false row, Cancel closes the box and the selection moves down one, so Submit
		// opens Minigames instead of confirming the way back.
		if (!back)
		{
			Press(4, MyInputs.MenuCancel);
			Push(0, MyInputs.MenuNavY, 1);
		}
		Press(0, MyInputs.MenuSubmit);
		Transition();
		Assert.Equal(scene, Loaded);
		NoErrors();
	}
}
