using UnityEngine;
using Xunit;
using static Parts;

namespace VariantsA
{
	public class DuoBallsTests : World
	{
		[Fact]
		public void TwoBallsLeaveInOppositeDirectionsAndAGoalByOnePuffsTheOtherAway()
		{
			Ball first = null, second = null;
			BallLauncherDuo launcher = null;
			var a = RigA.Start<MatchVariantDuoBalls>(out var v, d =>
			{
				d.defaultBall = d.defaultLauncherTube = false;
				var go = Go("Duo Launcher", d.mainContainer.transform);
				launcher = go.AddComponent<BallLauncherDuo>();
				launcher.animator = go.AddComponent<Animator>();
				launcher.rotatingPart = Go("Rotating Part", go.transform, 0f, 1f).transform;
				launcher.ballAnchor = Go("Anchor", go.transform, -1f, 1f).transform;
				launcher.ballAnchor2 = Go("Anchor 2", go.transform, 1f, 1f).transform;
				launcher.squashStretch = go.AddComponent<SquashAndStretch>();
				launcher.squashStretch2 = launcher.rotatingPart.gameObject.AddComponent<SquashAndStretch>();
				launcher.smokeParticles = go.AddComponent<ParticleSystem>();
				launcher.smokeParticles2 = launcher.rotatingPart.gameObject.AddComponent<ParticleSystem>();
				launcher.repulsor = Go("Repulsor", go.transform);
				launcher.repulsorTip = Go("Tip", go.transform);
				launcher.repulsorTip2 = Go("Tip 2", go.transform);
				launcher.angleRange = 30f;
				launcher.sfx = Silent(go.AddComponent<BallLauncherSFX>());
				launcher.sfx.source = go.AddComponent<AudioSource>();
				first = RigA.Ball<Ball>(d, "Ball 1");
				second = RigA.Ball<Ball>(d, "Ball 2");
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
			RigA.Run(0.1f);
			Assert.Equal(1, Match.ScoreDefrosters);
			Assert.True(first.Hidden);
			Assert.False(second.Hidden);

			RigA.Stopped(a, v);
		}
	}
}
