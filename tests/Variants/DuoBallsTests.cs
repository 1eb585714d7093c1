using UnityEngine;
using Xunit;
using static Parts;

namespace VariantTests
{
	public class DuoBallsTests : World
	{
		[Fact]
		public void TwoBallsLeaveInOppositeDirectionsAndAGoalByOnePuffsTheOtherAway()
		{
			Ball first = null, second = null;
			BallLauncherDuo launcher = null;
			var a = Rig.Start<MatchVariantDuoBalls>(out var v, (_, d) =>
			{
				d.defaultBall = d.defaultLauncherTube = false;
				launcher = Arena.Launcher<BallLauncherDuo>("Duo Launcher", d.mainContainer.transform);
				launcher.ballAnchor2 = Go("Ball Anchor 2", launcher.rotatingPart, 1f, 1f).transform;
				launcher.squashStretch2 = launcher.gameObject.AddComponent<SquashAndStretch>();
				launcher.smokeParticles2 = launcher.rotatingPart.gameObject.AddComponent<ParticleSystem>();
				launcher.repulsorTip2 = Go("Repulsor Tip 2", launcher.transform);
				first = Rig.Ball<Ball>(d, "Ball 1");
				second = Rig.Ball<Ball>(d, "Ball 2");
				first.gameObject.AddComponent<BallDuoPuffHide>();
				second.gameObject.AddComponent<BallDuoPuffHide>().otherBall = first.GetComponent<BallDuoPuffHide>();
				first.GetComponent<BallDuoPuffHide>().otherBall = second.GetComponent<BallDuoPuffHide>();
			});
			Assert.False(a.ball.gameObject.activeSelf || a.launcher.gameObject.activeSelf);

			Assert.True(Arena.RunUntil(() => a.ServeReady, 5f));
			Assert.True(launcher.repulsorTip2.activeSelf);
			a.PressServe();
			Assert.True(Arena.RunUntil(() => !first.Hidden && !second.Hidden, 2f));
			Assert.Equal(launcher.launchForce, first.rb2d.velocity.magnitude, 3);
			Assert.Equal(-first.rb2d.velocity, second.rb2d.velocity);
			Assert.Equal(5, launcher.smokeParticles2.particleCount);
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
