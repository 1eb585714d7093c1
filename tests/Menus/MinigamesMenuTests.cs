/*
 * Checks the minigames menu's tiles. A locked tile hides its title behind the lock icon, the
 * unknown text and a blank title, while an unlocked tile shows its name and new tag. The theory
 * then either moves right and submits, loading the space minigame and running its timer, or
 * cancels back to the game menu.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static MenuScenes;

public class MinigamesMenuTests : World
{
	[Theory]
	[InlineData(true, "Space Minigame")]
	[InlineData(false, "Menu Game")]
	public void LockedTilesHideTheGameAnUnlockedOneStartsItAndCancelGoesBack(bool play, string scene)
	{
		Core();
		MinigamesMenu menu = Menu<MinigamesMenu>();
		MinigamesButtonView locked = Fill(Add<MinigamesButtonView>(menu, "Locked", 0));
		MinigamesButtonView space = Fill(Add<MinigamesButtonView>(menu, "Space", 0));
		// Placing Space 200 units right of the first-selected Locked tile gives one push right a
		// target.
		space.transform.localPosition = new Vector3(200, 0, 0);
		foreach (MinigamesButtonView tile in new[] { locked, space })
		{
			tile.button = tile.gameObject.AddComponent<Button>();
			tile.infoFile.title = tile.name;
		}
		// The play button's click as the scene sets it in the inspector.
		GoToSceneWithTransition go = space.gameObject.AddComponent<GoToSceneWithTransition>();
		space.button.onClick.AddListener(() => go.LoadScene("Space Minigame"));
		// Both tiles are flagged new but only Space is unlocked, and the locked tile's new tag
		// must still be hidden.
		space.infoFile.unlocked = space.infoFile.isNew = locked.infoFile.isNew = true;
		menu.inputModule.firstSelected = locked.button;
		Fill(menu).gameObject.SetActive(true);
		Step(2);

		Assert.Equal((false, false, true, " "), (locked.newTag.activeSelf, locked.title.gameObject.activeSelf, locked.unkownText.gameObject.activeSelf, locked.title.text));
		Assert.Same(locked.lookProfile.lockIcon, locked.logo.sprite);
		Assert.Equal((true, true, false, "Space"), (space.newTag.activeSelf, space.title.gameObject.activeSelf, space.unkownText.gameObject.activeSelf, space.title.text));
		if (play)
		{
			Push(0, MyInputs.MenuNavX, 1);
			Press(0, MyInputs.MenuSubmit);
		}
		else Press(4, MyInputs.MenuCancel);
		Transition();
		Assert.Equal(scene, Loaded);
		if (play)
		{
			MinigameTimer timer = Add<MinigameTimer>(Root("HUD").transform);
			timer.duration = 30;
			timer.text = timer.gameObject.AddComponent<Text>();
			timer.transform.parent.gameObject.SetActive(true);
			// A 30-second timer shows "27" after 2.5 s, with 27.5 s left, so the text drops the
			// fraction.
			StandIn.Engine.Run(2.5f);
			Assert.Equal("27", timer.text.text);
		}
		NoErrors();
	}
}
