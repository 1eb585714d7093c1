/*
 * Checks the two-ball serve variant. After the serve, both balls leave at the launcher's force in
 * exactly opposite directions, and a goal scored with one ball hides the other while the scorer
 * stays visible.
 */
using UnityEngine;
using Xunit;

namespace VariantTests
{
	public class DuoBallsTests : World
	{
		[Fact]
		public void TwoBallsLeaveInOppositeDirectionsAndAGoalByOnePuffsTheOtherAway()
		{
			var a = Rig.Start<MatchVariantDuoBalls>(out var v, (_, d) => Arena.DuoBalls(d));
			var launcher = v.mainContainer.GetComponentInChildren<BallLauncherDuo>();
			var balls = v.mainContainer.GetComponentsInChildren<Ball>();
			Ball first = balls[0], second = balls[1];
			// While this variant runs, the arena's own ball and launcher stay inactive, so only
			// the duo launcher's balls are in play.
			Assert.False(a.ball.gameObject.activeSelf || a.launcher.gameObject.activeSelf);

			Assert.True(Arena.RunUntil(() => a.ServeReady, 5f));
			Assert.True(launcher.repulsorTip2.activeSelf);
			a.PressServe();
			Assert.True(Arena.RunUntil(() => !first.Hidden && !second.Hidden, 2f));
			Assert.Equal(launcher.launchForce, first.rb2d.velocity.magnitude, 3);
			Assert.Equal(-first.rb2d.velocity, second.rb2d.velocity);
			Assert.Equal(5, launcher.smokeParticles2.particleCount);
			// Zeroing both velocities keeps either ball from drifting into a goal before the goal
			// the test scores by hand.
			first.rb2d.velocity = second.rb2d.velocity = Vector2.zero;

			a.PutBallIn(a.leftGoal, second);
			Rig.Run(0.1f);
			Assert.Equal(1, Match.ScoreDefrosters);
			Assert.True(first.Hidden);
			Assert.False(second.Hidden);

			Rig.Stopped(a, v);
		}
	}
}
