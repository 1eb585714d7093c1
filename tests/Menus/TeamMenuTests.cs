/*
 * Checks sides in the team menu reached from the main game menu. With three joined players, a side
 * change is undone by cancelling, start loads the match only after a valid split, and the chosen
 * teams are kept. With one or two players, sides are set automatically from skin and colour. A
 * table of left, right and sideless counts checks which splits CheckReady accepts.
 */
using Xunit;
using static MenuScenes;

public class TeamMenuTests : World
{
	[Fact]
	public void ThreePlayersPickSidesAndOnlyAValidSplitStartsTheMatch()
	{
		Core();
		// Players are given as (Rewired id, skin index): ids 0, 1 and 4 with skins 0, 2 and 1.
		GamePlayerConfig[] configs = Joined(Skins(3), (0, 0), (1, 2), (4, 1));
		MainGameMenu menu = MainGame(configs);
		menu.gameObject.SetActive(true);
		Step(2);

		Press(0, MyInputs.MenuSubmit, 4);
		Assert.Same(menu.teamMenu, Menu.Current);
		Push(1, MyInputs.MenuNavX, 1);
		// Player 1 moves right, and cancelling the team menu puts it back on the left.
		Assert.Equal(PlayerTeam.RightTeam, configs[1].team);
		Press(1, MyInputs.MenuCancel);
		Assert.Same(menu, Menu.Current);
		Assert.Equal(PlayerTeam.LeftTeam, configs[1].team);

		Press(0, MyInputs.MenuSubmit, 4);
		// Start before player 4 moves leaves the team menu current. After the move the confirm
		// hint shows, and player 0's start loads the match.
		Press(4, MyInputs.MenuStart);
		Assert.Same(menu.teamMenu, Menu.Current);
		Push(4, MyInputs.MenuNavX, 1);
		Assert.True(menu.teamMenu.view.confirmHint.activeSelf);
		Press(0, MyInputs.MenuStart);
		Transition();
		Assert.Equal("Classic Match", Loaded);
		Assert.Equal(new[] { PlayerTeam.LeftTeam, PlayerTeam.LeftTeam, PlayerTeam.RightTeam }, new[] { configs[0].team, configs[1].team, configs[2].team });
		NoErrors();
	}

	// Players given by Rewired id, skin index (even: a left skin) and their config's colour.
	[Theory]
	[InlineData(new[] { 5, 4 }, new[] { 0, 0 }, new[] { ToasterColor.Red, ToasterColor.Blue }, new[] { PlayerTeam.RightTeam, PlayerTeam.LeftTeam })]
	[InlineData(new[] { 0, 4 }, new[] { 1, 0 }, new[] { ToasterColor.Red, ToasterColor.Blue }, new[] { PlayerTeam.LeftTeam, PlayerTeam.RightTeam })]
	[InlineData(new[] { 0, 1 }, new[] { 1, 0 }, new[] { ToasterColor.Yellow, ToasterColor.Green }, new[] { PlayerTeam.RightTeam, PlayerTeam.LeftTeam })]
	[InlineData(new[] { 0, 1 }, new[] { 0, 2 }, new[] { ToasterColor.Yellow, ToasterColor.Green }, new[] { PlayerTeam.LeftTeam, PlayerTeam.RightTeam })]
	[InlineData(new[] { 0 }, new[] { 0 }, new[] { ToasterColor.Blue }, new[] { PlayerTeam.RightTeam })]
	public void OneOrTwoPlayersArePlacedAutomaticallyAndTheMatchLoads(int[] ids, int[] skins, ToasterColor[] colors, PlayerTeam[] teams)
	{
		Core();
		ToasterSkinList list = Skins(3);
		// Pairs each id with its skin by position. IndexOf takes the first match, so the ids in a
		// case must differ.
		GamePlayerConfig[] configs = Joined(list, System.Array.ConvertAll(ids, i => (i, skins[System.Array.IndexOf(ids, i)])));
		for (int i = 0; i < ids.Length; i++) configs[i].color = colors[i];
		MainGameMenu menu = MainGame(configs);
		// Only the case's ids drive the menu's input.
		menu.inputModule.playerID = ids;
		menu.gameObject.SetActive(true);
		Step(2);

		Press(ids[0], MyInputs.MenuSubmit);
		Transition();
		Assert.Equal("Classic Match", Loaded);
		// The slice compares only the configs of this case's players.
		Assert.Equal(teams, System.Array.ConvertAll(configs, c => c.team)[..ids.Length]);
		NoErrors();
	}

	// Joined players on the left, on the right, and still without a side.
	[Theory]
	[InlineData(1, 0, 0, true)]
	[InlineData(0, 1, 0, true)]
	[InlineData(2, 0, 0, false)]
	[InlineData(1, 1, 0, true)]
	[InlineData(0, 3, 0, false)]
	[InlineData(1, 2, 0, true)]
	[InlineData(3, 1, 0, false)]
	[InlineData(2, 2, 0, true)]
	[InlineData(1, 1, 1, false)]
	public void ASplitIsValidWithOneAPairEachSideOfThreeOrTwoAgainstTwo(int left, int right, int none, bool valid)
	{
		GamePlayerConfig[] configs = Configs(4);
		// Configs are filled in order, left players first, then right, then sideless. For example
		// 1, 2, 0 gives left, right, right, and 1, 1, 1 fails because one player has no side.
		for (int i = 0; i < left + right + none; i++)
		{
			configs[i].joined = true;
			configs[i].team = i < left ? PlayerTeam.LeftTeam : i < left + right ? PlayerTeam.RightTeam : PlayerTeam.None;
		}
		Assert.Equal(valid, Teams(configs).CheckReady());
	}
}
