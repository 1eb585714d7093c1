/*
 * Runs the bomb-ball variant in two cases. The setup replaces the default ball with a BombBall
 * whose animator states, light, particles, draw screen and explosion sound are rigged, so the test
 * can tell the idle, countdown and blast phases apart. The first blast is checked to kill nobody
 * and to leave the bomb moving. The second blast's position and radius come from the test data and
 * decide the deaths, the score, the draw screen and the replay.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Parts;

namespace VariantTests
{
	public class ExplosiveBallTests : World
	{
		// The first blast reaches nobody and the bomb is relaunched; the second one, where it is put,
		// wipes the right team (the left team scores) or everyone (a draw, then the replay).
		[Theory]
		[InlineData(4.5f, 3f, false)]
		[InlineData(0f, 8f, true)]
		public void TheBombCountsDownAfterLaunchThenBlastsWhatIsInItsRadius(float x, float radius, bool draw)
		{
			BombBall bomb = null;
			var a = Rig.Start<MatchVariantExplosiveBall>(out var v, (_, e) =>
			{
				// With defaultBall off, the arena's ball and launcher stay hidden and the bomb is
				// the only ball.
				e.defaultBall = false;
				e.ledScreen = Rig.Hideable(e, "LED Screen");
				bomb = e.bombBall = Rig.Ball<BombBall>(e, "Bomb Ball");
				bomb.delay = 2f;
				bomb.explosionDistance = 3f;
				bomb.graphicPart = Go("Graphic", bomb.transform);
				bomb.particles = new[] { Rig.Part<ParticleSystem>(e, "Blast") };
				bomb.explodeLight = bomb.gameObject.AddComponent<Light>();
				bomb.anim = bomb.gameObject.AddComponent<Animator>();
				bomb.anim.SetStateLength("Idle", 9f);
				bomb.anim.SetStateLength("Countdown", 9f);
				bomb.drawLEDScreen = Rig.Hideable(e, "Draw Screen");
				bomb.SFX = Silent(bomb.gameObject.AddComponent<ExplosiveBallSFX>());
				bomb.SFX.bounceSource = bomb.SFX.bipSource = bomb.gameObject.AddComponent<AudioSource>();
				bomb.SFX.explosionSFX = Rig.Part<AudioSetPlayer>(e, "Explosion SFX");
				bomb.SFX.explosionSFX.source = bomb.SFX.explosionSFX.gameObject.AddComponent<AudioSource>();
				bomb.SFX.explosionSFX.clipSet = ScriptableObject.CreateInstance<AudioClipSet>();
				bomb.SFX.explosionSFX.clipSet.clips = new[] { new AudioClip("Boom", 1f) };
			});
			Assert.True(bomb.Hidden && !v.ledScreen.gameObject.activeSelf && !a.ball.gameObject.activeSelf);

			Assert.True(Arena.RunUntil(() => a.ServeReady, 5f));
			a.PressServe();
			Assert.True(Arena.RunUntil(() => !bomb.Hidden, 2f));
			Assert.True(bomb.anim.GetCurrentAnimatorStateInfo(0).IsName("Idle"));
			// The delay is 2 s, so 1.6 s after this the animator must already be in Countdown. The
			// light must then come on within the next 1.2 s.
			bomb.rb2d.position = new Vector2(2f, 5f);
			bomb.rb2d.velocity = new Vector2(1f, 0f);
			Rig.Run(1.6f);
			Assert.True(bomb.anim.GetCurrentAnimatorStateInfo(0).IsName("Countdown"));
			Assert.True(Arena.RunUntil(() => bomb.explodeLight.enabled, 1.2f));
			Assert.Equal("Boom", bomb.SFX.explosionSFX.source.clip.name);
			// The bomb sits far above the toasters at (2, 5), so this first blast must leave every
			// toaster alive.
			Assert.All(Toaster.Currents, t => Assert.False(t.toasterLife.isDead));
			Rig.Run(0.55f);
			// The expected (0.5, 0) is half of the (1, 0) velocity set before the blast.
			Assert.Equal(new Vector2(0.5f, 0f), bomb.rb2d.velocity);
			Assert.True(bomb.anim.GetCurrentAnimatorStateInfo(0).IsName("Idle") && !bomb.explodeLight.enabled);

			bomb.explosionDistance = radius;
			// Tracing the data rows: at x 4.5 with radius 3, only toasters 2 and 3 die; at x 0
			// with radius 8, all four die.
			bomb.rb2d.position = new Vector2(x, 1f);
			bomb.rb2d.velocity = Vector2.zero;
			Assert.True(Arena.RunUntil(() => bomb.explodeLight.enabled, 3f));
			// The expected list runs over toasters 0 to 3. The first two die only in the draw
			// case.
			Assert.Equal(new[] { draw, draw, true, true }, new[] { a.toasters[0], a.toasters[1], a.toasters[2], a.toasters[3] }.Select(t => t.toasterLife.isDead));
			Assert.True(bomb.Hidden && a.toasters[3].Hidden);
			Rig.Run(2f);
			// If only the right team dies, the burners score 1. A draw scores nothing and shows
			// the draw screen instead.
			Assert.Equal(draw ? 0 : 1, Match.ScoreBurners);
			Assert.Equal(draw, bomb.drawLEDScreen.gameObject.activeSelf);
			// The replay must begin within 3 s and finish within 5 s more.
			Assert.True(Arena.RunUntil(() => ReplayMaster.Replaying, 3f));
			Assert.True(Arena.RunUntil(() => !ReplayMaster.Replaying, 5f));

			Rig.Stopped(a, v);
			// Stopping hides the bomb and the LED screen again.
			Assert.True(bomb.Hidden && !v.ledScreen.gameObject.activeSelf);
		}
	}
}
