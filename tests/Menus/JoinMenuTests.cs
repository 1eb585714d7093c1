/*
 * Drives the locker room through Rewired player ids. It checks that join order fills config slots,
 * that skins are held exclusively while a player is ready, that starting passes each player's skin
 * and team to its config, and how unplugged pads and stale ids are handled. Inputs are pressed
 * with the MenuScenes helpers, which step enough frames for each to be read.
 */
using Rewired;
using UnityEngine;
using Xunit;
using static MenuScenes;

public class JoinMenuTests : World
{
	[Fact]
	public void PlayersJoinPickSkinsGetReadyAndContinueWithTheirConfigs()
	{
		Core();
		MessageBox box = Box();
		ToasterSkinList skins = Skins(3);
		GamePlayerConfig[] configs = Configs(4);
		JoinMenu menu = Join(skins, configs);
		menu.gameObject.SetActive(true);
		Step(2);

		Press(4, MyInputs.MenuJoin);
		Press(0, MyInputs.MenuJoin);
		// Slots fill in join order, not by id: player 4 joined first and took slot 0.
		Assert.Equal((true, 4, true, 0), (configs[0].joined, configs[0].playerID, configs[1].joined, configs[1].playerID));
		Assert.True(Player(4).isPlaying && Player(0).isPlaying);

		Press(4, MyInputs.MenuSubmit);
		Press(0, MyInputs.MenuSubmit);
		// Player 0 is not ready because skin 0, shown to both players, is already taken by the
		// ready slot 0.
		Assert.True(menu.slots[0].ready);
		Assert.False(menu.slots[1].ready);
		Push(0, MyInputs.MenuNavX, 1);
		Press(0, MyInputs.MenuSubmit);
		Assert.True(menu.slots[1].ready && skins.skins[1].Assigned);
		Press(0, MyInputs.MenuCancel);
		// Cancel undoes ready and frees the skin.
		Assert.False(menu.slots[1].ready || skins.skins[1].Assigned);
		Press(0, MyInputs.MenuSubmit);
		Assert.True(menu.canStart);

		Press(0, MyInputs.MenuStart);
		Assert.Same(box, Menu.Current);
		// Start asks for confirmation through the message box before loading.
		Assert.Equal(Localization.GetText("menu_join_locker_mbox_2"), box.textBox.text);
		Press(0, MyInputs.MenuSubmit);
		Transition();
		Assert.Equal("Menu Game", Loaded);
		Assert.Equal((skins.skins[0], PlayerTeam.LeftTeam), (configs[0].toasterSkin, configs[0].team));
		// Each team comes from the chosen skin: skin 0 is on the left team and skin 1 on the
		// right.
		Assert.Equal((skins.skins[1], PlayerTeam.RightTeam), (configs[1].toasterSkin, configs[1].team));
		NoErrors();
	}

	[Fact]
	public void AnUnreadyPlayerWhoseSkinIsTakenContinuesWithTheNextFreeOne()
	{
		Core();
		Box();
		ToasterSkinList skins = Skins(3);
		GamePlayerConfig[] configs = Configs(2);
		JoinMenu menu = Join(skins, configs);
		// One ready player is enough to start here, leaving player 0 unready.
		menu.minPlayerToStart = 1;
		menu.gameObject.SetActive(true);
		Step(2);
		Press(4, MyInputs.MenuJoin);
		Press(0, MyInputs.MenuJoin);
		Press(4, MyInputs.MenuSubmit);
		Press(4, MyInputs.MenuStart);
		Press(4, MyInputs.MenuSubmit);
		Transition();
		Assert.Equal("Menu Game", Loaded);
		// Player 0's shown skin 0 is taken, so player 0 leaves with the next free one, skin 1, and
		// its team.
		Assert.Equal((skins.skins[1], PlayerTeam.RightTeam), (configs[1].toasterSkin, configs[1].team));
		NoErrors();
	}

	[Fact]
	public void ASlotLeftJoinedWithAnIdPastTheRewiredPlayersIsFreedOnStart()
	{
		GamePlayerConfig[] configs = Configs(2);
		configs[1].joined = true;
		// Valid ids run from 0 to playerCount - 1, so this one has no Rewired player.
		configs[1].playerID = ReInput.players.playerCount;
		JoinMenu menu = Join(Skins(2), configs);
		menu.disjoinAllOnStart = true;
		menu.gameObject.SetActive(true);
		Step(2);
		Assert.False(configs[1].joined);
		// The slot is freed, but its key icon keeps the id and is hidden.
		Assert.Equal(configs[1].playerID, menu.slots[1].view.leftKeyIcon.playerId);
		Assert.True(menu.slots[1].view.leftKeyIcon.view.Hidden);
		NoErrors();
	}

	[Theory]
	[InlineData(0, 0)]
	[InlineData(3, 1)]
	[InlineData(4, 2)]
	public void JoinsTakeTheFirstFreeSlotAndSlotsWithoutAControllerLeftAreLocked(int unpluggedPads, int locked)
	{
		GamePlayerConfig[] configs = Configs(4);
		JoinMenu menu = Join(Skins(2), configs);
		menu.gameObject.SetActive(true);
		// Pads are unplugged after activation and before anyone joins.
		for (int i = 0; i < unpluggedPads; i++) Rewired.ReInput.StandInUnplug(i);
		Press(5, MyInputs.MenuJoin);
		Press(4, MyInputs.MenuJoin);
		Press(4, MyInputs.MenuCancel);
		// Player 4 leaves and joins again, taking slot 1, the first free one.
		Press(4, MyInputs.MenuJoin);

		Assert.Equal((5, 4, true), (configs[0].playerID, configs[1].playerID, configs[1].joined));
		Assert.Equal(locked, System.Array.FindAll(menu.slots, s => s.locked).Length);
		// Per the rows, unplugging 3 pads locks 1 slot and unplugging 4 locks 2. Slot 3 waits for
		// a join only while no slot is locked.
		Assert.Equal(locked == 0, menu.slots[3].waiting);
		NoErrors();
	}

	[Fact]
	public void CancelFromAPlayerNotJoinedAsksThenLeavesForTheTitle()
	{
		Core();
		MessageBox box = Box();
		GamePlayerConfig[] configs = Configs(2);
		JoinMenu menu = Join(Skins(2), configs);
		menu.gameObject.SetActive(true);
		Press(0, MyInputs.MenuJoin);
		Press(4, MyInputs.MenuJoin);
		// Player 5, also not joined, is expected not to open the box.
		Press(5, MyInputs.MenuCancel);
		Assert.NotSame(box, Menu.Current);
		Press(1, MyInputs.MenuCancel);
		Assert.Same(box, Menu.Current);
		Press(1, MyInputs.MenuSubmit);
		Transition();
		Assert.Equal("Menu Start", Loaded);
		// Leaving for the title unjoins every slot and stops the Rewired players.
		Assert.False(configs[0].joined || configs[1].joined || Player(0).isPlaying);
		NoErrors();
	}
}
