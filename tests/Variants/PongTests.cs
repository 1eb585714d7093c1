/*
 * Tests the pong variant. Toasters and toasts are locked to vertical motion, and burning and
 * pick-up are off. The ball is hidden, then blinks in and is pushed, then bends toward the magnet
 * on the side it is heading to. A goal updates the score sprite. Digit sprites 0 to 5 are shared
 * by the two score displays. The repulsor scale, the bump height and the camera filter are checked
 * before and after the stop.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Parts;

namespace VariantTests
{
	public class PongTests : World
	{
		[Fact]
		public void PaddlesMoveOnlyUpAndDownTheBallBlinksInBendsToMagnetsAndScoresShowAsSprites()
		{
			PongBall ball = null;
			// The repulsor is created outside the variant and registered on the terrain, so its x
			// scale shows whether the variant shrank it (0) and restored it (1).
			var repulsor = Go("Repulsor").transform;
			var digits = Enumerable.Range(0, 6).Select(i => Resources.Load<Sprite>("Digit " + i)).ToArray();
			var a = Rig.Start<MatchVariantPong>(out var v, (_, p) =>
			{
				MatchTerrain.Current.repulsorsTransform = new[] { repulsor };
				// The default ball, tube and button are off, so the pong ball is the only ball.
				p.defaultBall = p.defaultLauncherTube = p.defaultLauncherButton = false;
				p.animator = p.gameObject.AddComponent<Animator>();
				p.pongFilter = Rig.Mat();
				p.replayFilter = Rig.Mat();
				p.scanDistanceExpose = Rig.Part<RenroVexFramework.Graphics.DistanceExpose>(p, "Scan");
				p.scanDistanceExpose.material = Rig.Mat();
				p.scanDistanceExpose.target = p.transform;
				p.toastWhiteControl = Rig.Part<RenroVexFramework.Graphics.ToastWhiteForceExpose>(p, "Toast White");
				p.pongScores = new[] { PlayerTeam.LeftTeam, PlayerTeam.RightTeam }.Select(team =>
				{
					var score = Rig.Part<UpdatePongScore>(p, "Score " + team);
					score.team = team;
					score.spriteRenderer = score.gameObject.AddComponent<SpriteRenderer>();
					score.fontImages = digits;
					return score;
				}).ToArray();
				// A wall at x -2, 4 units tall, for the ball to hit later.
				Box(Go("Wall", p.mainContainer.transform, -2f, 3f), 0.2f, 4f);

				ball = p.pongBall = Rig.Ball<PongBall>(p, "Pong Ball");
				ball.trailParticles = ball.gameObject.AddComponent<ParticleSystem>();
				ball.explosionParticles = Rig.Part<ParticleSystem>(p, "Explosion");
				ball.leftMagnet = Go("Left Magnet", p.mainContainer.transform, -9f, 6f).transform;
				ball.rightMagnet = Go("Right Magnet", p.mainContainer.transform, 9f, 6f).transform;
				ball.sfx = ball.gameObject.AddComponent<PongBallSFX>();
				ball.sfx.source = ball.gameObject.AddComponent<AudioSource>();
				ball.sfx.pongBall = ball;
				// Each sound field is set by name to a one-clip set whose clip carries the field's
				// name, so lastOneShotClip.name shows which sound played.
				foreach (var f in new[] { "goal", "toastCollide", "wallCollide", "serveAnim" })
				{
					var set = ScriptableObject.CreateInstance<AudioClipSet>();
					set.clips = new[] { new AudioClip(f, 1f) };
					Set(ball.sfx, f, set);
				}
			});
			// Every toaster and toast must have its x position and rotation frozen.
			var fixedX = RigidbodyConstraints2D.FreezePositionX | RigidbodyConstraints2D.FreezeRotation;
			Assert.All(Toaster.Currents, t => Assert.Equal(fixedX, t.rb2d.constraints));
			Assert.NotEmpty(Toast.Active);
			Assert.All(Toast.Active, t => Assert.Equal(fixedX, t.rb2D.constraints));
			// During the variant the bump height range is (0.6, 1.2); after the stop it must be
			// back to (2.2, 4).
			Assert.Equal(new MinMax(0.6f, 1.2f), a.toasters[0].toasterBump.bumpHeight);
			Assert.False(Toast.CanBurn || ToasterPickUpToast.Enabled || a.ball.gameObject.activeSelf || a.launcher.gameObject.activeSelf);
			Assert.Same(v.pongFilter, ReplayMaster.camera.defaultMaterial);
			Assert.Equal(0f, repulsor.localScale.x);
			Assert.Same(digits[0], v.pongScores[0].spriteRenderer.sprite);

			// Hidden 3 s, three blinks with a sound each, then the push 0.6 s later.
			Rig.Run(4.4f);
			// Three one-shots, one per blink, and the ball is shown but not yet moving.
			Assert.Equal(3, ball.sfx.source.oneShotCount);
			Assert.True(!ball.Hidden && ball.visual.activeSelf);
			Assert.Equal(Vector2.zero, ball.rb2d.velocity);
			Rig.Run(0.5f);
			// The push must go downward at a speed of at least 2.
			Assert.True(ball.rb2d.velocity.y < 0f && ball.rb2d.velocity.magnitude >= 2f);

			// Leaving the wall it crossed, the ball turns toward the magnet of the side it goes to.
			ball.rb2d.position = new Vector2(0f, 3f);
			ball.rb2d.velocity = new Vector2(-6f, 0f);
			Rig.Run(1f);
			Assert.Equal("wallCollide", ball.sfx.source.lastOneShotClip.name);
			Assert.True(ball.rb2d.velocity.x < 0f && ball.rb2d.velocity.y > 0.5f);

			// A goal in the right goal scores for the burners, and the first score display
			// switches to digit 1.
			a.PutBallIn(a.rightGoal, ball);
			Rig.Run(0.1f);
			Assert.Equal(1, Match.ScoreBurners);
			Assert.Same(digits[1], v.pongScores[0].spriteRenderer.sprite);
			Assert.True(ball.Hidden);
			Assert.Equal(12, ball.explosionParticles.particleCount);

			// The filter is kept before the stop so the test can show the camera no longer uses
			// it.
			var filter = v.pongFilter;
			Rig.Stopped(a, v);
			Assert.All(Toaster.Currents, t => Assert.Equal(RigidbodyConstraints2D.None, t.rb2d.constraints));
			Assert.True(Toast.CanBurn && ToasterPickUpToast.Enabled);
			Assert.NotSame(filter, ReplayMaster.camera.defaultMaterial);
			Assert.Equal(1f, repulsor.localScale.x);
			Assert.Equal(new MinMax(2.2f, 4f), a.toasters[0].toasterBump.bumpHeight);
		}
	}
}
