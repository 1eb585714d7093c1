using UnityEngine;
using UnityEngine.Events;
using Variants;
using Xunit;

namespace MatchTests
{
	// The rules the match flow rests on: the score check, the variant draw, spawn points, deaths.
	public class MatchRulesTests : World
	{
		/// <summary>
		/// Across these rows, 5 wins and 4 does not. On a tie at 5 the left team is named, and 4 to
		/// 4 starts another point with a variant drawn and a serve.
		/// </summary>
		[Theory]
		[InlineData(5, 4, PlayerTeam.LeftTeam)]
		[InlineData(3, 5, PlayerTeam.RightTeam)]
		[InlineData(5, 5, PlayerTeam.LeftTeam)]
		[InlineData(4, 4, PlayerTeam.None)]
		public void CheckScoresNamesTheWinnerOrStartsTheNextPoint(int left, int right, PlayerTeam expected)
		{
			var winner = PlayerTeam.None;
			UnityAction<PlayerTeam> onWin = team => winner = team;
			Match.Win += onWin;
			try
			{
				var a = Arena.Build();
				StandIn.Engine.Step(1f / 60f);
				Match.SetScore(PlayerTeam.LeftTeam, left);
				Match.SetScore(PlayerTeam.RightTeam, right);
				Match.CheckScores();
				StandIn.Engine.Step(1f / 60f);
				Assert.Equal(expected, winner);
				Assert.Equal(expected != PlayerTeam.None, a.winMenu.gameObject.activeSelf);
				Assert.Equal(expected == PlayerTeam.None, MatchVariant.Current != null);
				Assert.Equal(expected == PlayerTeam.None, Arena.RunUntil(() => a.ServeReady, 1f));
				Assert.Empty(StandIn.Engine.Errors);
			}
			finally
			{
				Match.Win -= onWin;
			}
		}

		[Fact]
		public void TheBrainDrawsByProbabilityAmongTheAllowedRarities()
		{
			Random.InitState(11);
			var a = Arena.Build(defaultVariants: false);
			// The weights are 3 and 1 among Classic, 4 for the Rare one and 0 for the Advanced
			// one.
			var often = a.AddVariant<MatchVariant>("Often", Rarity.Classic, 3f);
			var seldom = a.AddVariant<MatchVariant>("Seldom", Rarity.Classic, 1f);
			var rare = a.AddVariant<MatchVariant>("Rare", Rarity.Rare, 4f);
			var never = a.AddVariant<MatchVariant>("Never", Rarity.Advanced, 0f);
			a.handler.brain.InitBrain();

			// A finished variant leaves only Classic ones for the next point.
			often.StopVariant();
			// The allowed rarities are kept as flags, and after a variant stops only the Classic
			// flag is left.
			Assert.Equal((int)Rarity.Classic, MatchVariantHandler.NextPossibleVariants);
			for (int i = 0; i < 400; i++)
				a.handler.brain.GetNextVariant();
			Assert.Equal(0, rare.probabilities.totalPlayCount);
			// Each draw adds exactly one play, and none falls on the Rare variant. Often should
			// get 3/4 of 400, about 300.
			Assert.Equal(400, often.probabilities.totalPlayCount + seldom.probabilities.totalPlayCount);
			Assert.InRange(often.probabilities.totalPlayCount, 260, 340);

			// A new match allows every rarity again.
			a.handler.brain.RegisterNewMatch();
			for (int i = 0; i < 400; i++)
				a.handler.brain.GetNextVariant();
			Assert.InRange(rare.probabilities.totalPlayCount, 160, 240);
			Assert.Equal(0, never.probabilities.totalPlayCount);
		}

		[Theory]
		[InlineData(4, 2, 2, 3f)]
		[InlineData(3, 2, 1, 4.5f)]
		public void SpawnPointsCountTheTeamsToasters(int players, int left, int right, float player3X)
		{
			var a = Arena.Build(players);
			// The count takes either a team or a side.
			Assert.Equal(left, a.map.GetTeamPlayerCount(PlayerTeam.LeftTeam));
			Assert.Equal(right, a.map.GetTeamPlayerCount(Side.Right));
			// A lone player stands halfway between the team's two spawn points.
			Assert.Equal(player3X, a.toasters[2].transform.position.x, 3);

			a.toasters[0].gameObject.SetActive(false);
			// Deactivating a toaster removes it from its team's count.
			Assert.Equal(left - 1, a.map.GetTeamPlayerCount(Side.Left));
		}

		[Theory]
		[InlineData(new[] { 2, 3 }, ToasterDeathOutcome.Win, 1)]
		[InlineData(new[] { 0, 2 }, ToasterDeathOutcome.Continue, 0)]
		[InlineData(new[] { 0, 1, 2, 3 }, ToasterDeathOutcome.Draw, 0)]
		public void DeathsEndThePointWithAGoalForTheSurvivorsOrADraw(int[] killed, ToasterDeathOutcome outcome, int leftScore)
		{
			var a = Arena.Build();
			StandIn.Engine.Step(1f / 60f);
			// Each kill must land. In row one, killing toasters 2 and 3 is expected to give the
			// left team the goal; row two leaves one toaster on each side; row three is a draw
			// with no score.
			foreach (int i in killed)
				Assert.True(a.toasters[i].toasterLife.TakeDamage());
			Assert.True(a.toasters[killed[0]].Hidden);
			Assert.Equal(outcome, ToasterLife.CheckDeathOutcome());

			// ProcessOutcome runs with only the replay given and the other arguments null.
			ToasterDeathOutcomeManager.ProcessOutcome(a.replay, null, null, null);
			StandIn.Engine.Run(5f);
			Assert.Equal((leftScore, 0), (Match.ScoreBurners, Match.ScoreDefrosters));
			// Only an ended point starts a replay; Continue keeps playing.
			Assert.Equal(outcome != ToasterDeathOutcome.Continue, ReplayMaster.Replaying);

			// After the replay, the next point brings the dead back.
			Arena.RunUntil(() => !ReplayMaster.Replaying, 5f);
			// Dead toasters return only when a new point starts, so after Continue they stay
			// hidden.
			Assert.Equal(outcome == ToasterDeathOutcome.Continue, a.toasters[killed[0]].Hidden);
			Assert.Empty(StandIn.Engine.Errors);
		}
	}
}
