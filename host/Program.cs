using UnityEngine;

// The start: plays Unity's part for one match (see README). The arena is built, the players skip
// the intro, a toaster of the serving side bumps and lands on the serve button, and the ball is
// carried into a goal where real physics would take it; replays are skipped. Ends at the winner.
public static class Program
{
	public static void Main()
	{
		Random.InitState(7);
		PlayerTeam winner = PlayerTeam.None;
		Match.OnNewPoint += () => Debug.Log($"Point {Match.CurrentPoint + 1}: variant drawn: {MatchVariant.Current?.name}");
		Match.OnBallServiceInit += () => Debug.Log("Serve: the button appears");
		Match.Goal += team => Debug.Log($"Goal for {team}: {Match.ScoreBurners} - {Match.ScoreDefrosters}");
		ReplayMaster.OnReplayStart += () => Debug.Log("Replay");
		Match.Win += team => winner = team;

		Match.IntroActivated = true;
		var arena = Arena.Build(intro: true);
		Match.FireBall += () => Debug.Log("Serve: the ball is fired");
		Arena.RunUntil(() => MatchIntro.BlockControls, 1f);
		Debug.Log("Intro playing; player 1 skips it");
		arena.Player(0).StandInPress(MyInputs.SkipReplay);

		while (winner == PlayerTeam.None && Time.time < 120f)
		{
			if (!Arena.RunUntil(() => arena.ServeReady, 10f))
				break;
			// Someone of the side the button stands on bumps and lands on it.
			var side = arena.button.transform.position.x < 0f ? PlayerTeam.LeftTeam : PlayerTeam.RightTeam;
			int player = Toaster.GetToastersInTeam(side)[0].playerConfig.playerID;
			arena.Player(player).StandInPress(MyInputs.Left);
			StandIn.Engine.Run(0.2f);
			Debug.Log($"Player {player + 1} ({side}) lands on the serve button");
			arena.PressServe();
			Arena.RunUntil(() => !Ball.GetActiveBall(false).Hidden, 2f);
			Debug.Log($"Balls in play: {Ball.Shown.Count}");

			var goal = Random.value < 0.6f ? arena.leftGoal : arena.rightGoal;
			arena.PutBallIn(goal);
			Arena.RunUntil(() => ReplayMaster.Replaying, 3f);
			arena.Player(2).StandInPress(MyInputs.SkipReplay);
			Arena.RunUntil(() => !ReplayMaster.Replaying, 6f);
		}

		Debug.Log(winner == PlayerTeam.None
			? "No winner"
			: $"{winner} wins {Match.ScoreBurners} - {Match.ScoreDefrosters}; win menu shown: {arena.winMenu.gameObject.activeSelf}");
		foreach (string error in StandIn.Engine.Errors)
			Debug.Log("Error: " + error);
	}
}
