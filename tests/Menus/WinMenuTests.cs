/*
 * Loads the classic match with two players on opposite sides and a win menu that starts hidden.
 * Setting the defrosters' score to the winning score and calling CheckScores reveals the menu.
 * Pushes down then pick retry, swap teams or exit. Dispose turns Match.IntroActivated back on for
 * later tests.
 */
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static MenuScenes;

public class WinMenuTests : World
{
	public override void Dispose()
	{
		Match.IntroActivated = true;
		base.Dispose();
	}

	[Theory]
	[InlineData(0, "Classic Match")]
	[InlineData(1, "Classic Match")]
	[InlineData(2, "Menu Game")]
	public void TheWinningScoreRevealsItThenRetrySwapTeamsOrExit(int downs, string scene)
	{
		Core();
		SceneManager.LoadScene("Classic Match");
		GamePlayerConfig[] configs = Joined(Skins(2), (0, 0), (4, 1));
		configs[1].team = PlayerTeam.RightTeam;
		WinMenu win = Menu<WinMenu>();
		win.retryButton = Add<Button>(win, "Retry", 0);
		win.swapTeamButton = Add<Button>(win, "Swap", -100);
		win.exitButton = Add<Button>(win, "Exit", -200);
		win.inputModule.firstSelected = win.retryButton;
		win.teamMenu = Teams(configs);
		Fill(win).gameObject.SetActive(true);
		Step(2);
		Assert.False(win.gameObject.activeSelf);

		Match.ScoreDefrosters = Match.ScoreToWin;
		Match.CheckScores();
		// Resetting the score right after the check shows that the reveal comes from CheckScores,
		// not from the score staying high.
		Match.ScoreDefrosters = 0;
		Step(30);
		Assert.Same(win, Menu.Current);
		Assert.Equal(1f, win.background.fadedComponent.color.a);
		for (int i = 0; i < downs; i++) Push(0, MyInputs.MenuNavY, -1);
		Press(0, MyInputs.MenuSubmit);
		// On swap, player 0 moves right and confirms, then player 4 moves left and confirms, which
		// leaves the two teams exchanged.
		if (downs == 1)
		{
			Assert.Same(win.teamMenu, Menu.Current);
			Push(0, MyInputs.MenuNavX, 1);
			Press(4, MyInputs.MenuStart);
			Push(4, MyInputs.MenuNavX, -1);
			Press(4, MyInputs.MenuStart);
			Assert.Equal((PlayerTeam.RightTeam, PlayerTeam.LeftTeam), (configs[0].team, configs[1].team));
		}
		Transition();
		Assert.Equal(scene, Loaded);
		Assert.True(win == null);
		// Retry leaves the intro off, while swap and exit turn it back on.
		Assert.Equal(downs != 0, Match.IntroActivated);
		NoErrors();
	}
}
