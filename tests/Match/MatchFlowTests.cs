/*
 * Plays one whole match. The steps are the intro, a skipped intro, goals by the right team until
 * the score to win, the replays and variant draws between points, and the win menu. The Retry
 * button then reloads the scene, and the test checks that a rebuilt arena starts from zero. Match
 * state is static, so the test subscribes to Win and sets IntroActivated itself, then undoes both
 * in finally so later tests start clean. The engine clock is stepped by hand, and RunUntil reports
 * whether a condition became true within the given seconds.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using Variants;
using Xunit;

namespace MatchTests
{
	// One match on the host's arena, from the level load to the winner, then Retry.
	public class MatchFlowTests : World
	{
		[Fact]
		public void AMatchGoesFromTheIntroToTheWinnerAndRetryStartsAtZero()
		{
			var winner = PlayerTeam.None;
			UnityAction<PlayerTeam> onWin = team => winner = team;
			Match.Win += onWin;
			try
			{
				Random.InitState(3);
				Match.IntroActivated = true;
				var a = Arena.Build(intro: true);
				StandIn.Engine.Step(1f / 60f);
				Assert.True(MatchIntro.BlockControls);
				Assert.NotNull(MatchVariant.Current);
				// While the intro runs, no serve becomes ready within a second.
				Assert.False(Arena.RunUntil(() => a.ServeReady, 1f));

				// SkipReplay from player 0 ends the intro and releases the controls.
				a.Player(0).StandInPress(MyInputs.SkipReplay);
				Assert.True(a.Serve());
				Assert.False(MatchIntro.BlockControls);

				for (int goals = 1; goals <= Match.ScoreToWin; goals++)
				{
					// The left goal is the left team's: the right team scores.
					a.PutBallIn(a.leftGoal);
					StandIn.Engine.Run(0.1f);
					// The second tuple member is the right team's score, which rises once per goal
					// in the left goal.
					Assert.Equal((0, goals), (Match.ScoreBurners, Match.ScoreDefrosters));
					Assert.Equal(PlayerTeam.RightTeam, Match.LastTeamToScore);
					Assert.False(Match.GoalsActive);
					Assert.True(Arena.RunUntil(() => ReplayMaster.Replaying, 1.5f));
					Assert.True(a.ball.Hidden);
					if (goals == Match.ScoreToWin)
						break;

					// The first replay plays out (4 s), the others are skipped; then the next point
					// starts with a variant of the brain.
					if (goals > 1)
						a.Player(2).StandInPress(MyInputs.SkipReplay);
					// On the first goal nothing skips, so the replay is still running after 3.9 s.
					// Later goals are skipped and end within that time.
					Assert.Equal(goals > 1, Arena.RunUntil(() => !ReplayMaster.Replaying, 3.9f));
					// Either way the replay ends within another 0.2 s: 4.1 s in all covers the 4 s
					// replay.
					Assert.True(Arena.RunUntil(() => !ReplayMaster.Replaying, 0.2f));
					Assert.Equal(goals, Match.CurrentPoint);
					Assert.Equal(Rarity.Classic, MatchVariant.Current.probabilities.rarity);
					// One variant was drawn for the first point and one more after each goal, so 2
					// goals give 3 plays.
					Assert.Equal(goals + 1, a.variantList.Sum(v => v.probabilities.totalPlayCount));
					Assert.True(Match.GoalsActive);
					Assert.True(a.Serve());
				}

				// The winning goal's replay is still running, so Win has not fired yet.
				Assert.Equal(PlayerTeam.None, winner);
				a.Player(1).StandInPress(MyInputs.SkipReplay);
				Assert.True(Arena.RunUntil(() => a.winMenu.gameObject.activeSelf, 1f));
				Assert.Equal(PlayerTeam.RightTeam, winner);
				// Once the match is won, no variant is current and no serve follows.
				Assert.Null(MatchVariant.Current);
				Assert.False(Arena.RunUntil(() => a.ServeReady, 1f));
				Assert.Empty(StandIn.Engine.Errors);

				a.winMenu.retryButton.onClick.Invoke();
				Assert.Equal("Classic Match", SceneManager.GetActiveScene().name);
				StandIn.Engine.Step(1f / 60f);
				// The old arena root is destroyed by the reload, and a destroyed Unity object
				// tests false.
				Assert.False(a.root);
				var b = Arena.Build(intro: true);
				StandIn.Engine.Step(1f / 60f);
				Assert.Equal((0, 0, PlayerTeam.None), (Match.ScoreBurners, Match.ScoreDefrosters, Match.LastTeamToScore));
				Assert.False(MatchIntro.BlockControls);
				Assert.True(b.Serve());
				Assert.Empty(StandIn.Engine.Errors);
			}
			finally
			{
				Match.Win -= onWin;
				// The intro flag is static, so it is put back for the tests that follow.
				Match.IntroActivated = true;
			}
		}
	}
}
