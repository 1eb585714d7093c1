/*
 * Checks two breakable variants. A shutter loses one look per hit outside its cooldown and is
 * whole again when the variant replays. Wooden slabs break in random stages while the arena's
 * ground collider is off. Served starts a variant, serves the ball and freezes it, and Hit moves
 * the ball onto a target and then away, so each call makes one touch.
 */
using System;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;
using static Parts;

namespace VariantTests
{
	public class BreakableTests : World
	{
		/// <summary>
		/// Creates n child objects as stage looks; the first active one marks the current stage.
		/// </summary>
		static GameObject[] Looks(Transform parent, int n) => Enumerable.Range(0, n).Select(i => Go("Look " + i, parent)).ToArray();

		// The ball (with its BallDamageFragiles) touches the target, then leaves it.
		static void Hit(Arena a, Component target, float wait = 0.25f)
		{
			a.ball.rb2d.position = target.transform.position;
			Engine.Run(0.05f);
			a.ball.rb2d.position = new Vector2(0f, 6f);
			Engine.Run(wait);
		}

		/// <summary>
		/// Seed 7 is passed to Rig.Start. The serve must succeed, and zero gravity and velocity
		/// keep the ball only where Hit puts it.
		/// </summary>
		static Arena Served<T>(out T v, Action<Arena, T> setup, int players = 1) where T : MatchVariant
		{
			var a = Rig.Start(out v, setup, players, 7);
			Assert.True(a.Serve());
			a.ball.rb2d.gravityScale = 0f;
			a.ball.rb2d.velocity = Vector2.zero;
			return a;
		}

		[Fact]
		public void ShutterBreaksOneStageAHitOutsideItsCooldownAndComesBackWhole()
		{
			BreakableShutter shutter = null;
			var a = Served<MatchVariantBreakableShutter>(out var v, (_, x) =>
			{
				shutter = Rig.Part<BreakableShutter>(x, "Shutter", 0f, 4f);
				Box(shutter.gameObject, 2f, 0.5f);
				shutter.shutters = Looks(shutter.transform, 3);
				shutter.explode = shutter.gameObject.AddComponent<ParticleSystem>();
				shutter.audioSource = shutter.gameObject.AddComponent<AudioSource>();
				shutter.debrisSource = Add<AudioSource>("Debris", shutter.transform);
				shutter.hits = new[] { new AudioClip("hit1", 1f), new AudioClip("hit2", 1f), new AudioClip("hit3", 1f) };
				shutter.growthFactor = 0.3f;
			});
			// Index of the first active look; −1 means every look is off, which is the fully
			// broken state.
			Func<int> stage = () => Array.FindIndex(shutter.shutters, s => s.activeSelf);

			// The second touch comes inside the 0.2 s cooldown and breaks nothing.
			Hit(a, shutter, 0.1f);
			// The first counted hit moves the shutter from look 0 to 1 and the next to look 2,
			// with one hit clip played each, so two clips have played by then. The third counted
			// hit hides all looks and disables the collider.
			Hit(a, shutter);
			Assert.Equal(1, stage());
			Hit(a, shutter);
			Assert.Equal(2, stage());
			Assert.Equal(2, shutter.audioSource.oneShotCount);
			Hit(a, shutter);
			Assert.Equal(-1, stage());
			Assert.False(shutter.GetComponent<Collider2D>().enabled);

			Rig.Stopped(a, v);
			// Playing the variant again after it stopped restores look 0 and the collider.
			a.handler.PlayVariant(v);
			Assert.Equal(0, stage());
			Assert.True(shutter.GetComponent<Collider2D>().enabled);
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void SlabsBreakInStagesWhileTheGroundIsOff()
		{
			var a = Served<MatchVariantBreakingSlabs>(out var v, (arena, x) =>
			{
				x.ballLauncher = arena.launcher;
				x.breakingSlabs = new[] { -1.5f, 0f, 1.5f }.Select(px =>
				{
					var slab = Rig.Part<BreakingSlab>(x, "Slab", px, -0.25f);
					slab.col2D = Box(slab.gameObject, 1.4f, 0.5f);
					slab.woodSlabs = Looks(slab.transform, 5);
					slab.explode = slab.gameObject.AddComponent<ParticleSystem>();
					slab.audioSource = slab.gameObject.AddComponent<AudioSource>();
					return slab;
				}).ToList();
				// Each toaster gets a SmashBubble before the variant starts.
				foreach (var t in arena.toasters)
					SmashBubble(t);
			}, 2);
			// With slabs in play the ground collider is off, both toasters' fall fail-safe is
			// disabled and the bubbles show. The launcher must hide within 2.5 s before the hits
			// begin.
			Assert.False(a.terrain.groundCollider.enabled);
			Assert.Equal(2, Toaster.Currents.Count);
			Assert.All(Toaster.Currents, t => Assert.False(t.toasterFallFailSafe.enabled));
			Assert.All(Toaster.Currents, t => Assert.True(t.smashBubble.gameObject.activeSelf));
			Assert.True(Arena.RunUntil(() => !a.launcher.gameObject.activeSelf, 2.5f));

			var slab = v.breakingSlabs[1];
			Func<int> look = () => Array.FindIndex(slab.woodSlabs, s => s.activeSelf);
			Assert.Equal(0, look());
			Hit(a, slab);
			// Each hit moves one or two looks ahead, so three hits always end at −1: 0, then 1–2,
			// then 3–4, then gone. The collider stays on until the last hit.
			Assert.InRange(look(), 1, 2);
			Hit(a, slab);
			Assert.InRange(look(), 3, 4);
			Assert.True(slab.col2D.enabled);
			Hit(a, slab);
			Assert.Equal(-1, look());
			Assert.False(slab.col2D.enabled);
			// The neighbouring slab is untouched.
			Assert.True(v.breakingSlabs[0].woodSlabs[0].activeSelf);
			// Over several breaks every damaged look shows.
			var seen = new System.Collections.Generic.SortedSet<int>();
			for (int n = 0; n < 8; n++)
			{
				// Turning the slab off and on resets it to look 0, so each round samples the first
				// two jumps; over eight rounds both choices appear, covering looks 1 to 4.
				slab.gameObject.SetActive(false);
				slab.gameObject.SetActive(true);
				Hit(a, slab);
				seen.Add(look());
				Hit(a, slab);
				seen.Add(look());
			}
			Assert.Equal(new[] { 1, 2, 3, 4 }, seen);

			Rig.Stopped(a, v);
			// Stopping restores each fail-safe and hides each bubble.
			Assert.All(Toaster.Currents, t => Assert.True(t.toasterFallFailSafe.enabled && !t.smashBubble.gameObject.activeSelf));
		}

		/// <summary>
		/// Builds an inactive bubble under the toaster with a camera, two renderers and four
		/// colours, and stores it on the toaster.
		/// </summary>
		static void SmashBubble(Toaster t)
		{
			var go = Go("Smash Bubble", t.transform);
			go.SetActive(false);
			var b = go.AddComponent<SmashBubble>();
			b.toaster = t;
			b.bubble = Go("Bubble", go.transform);
			b.cam = Go("Camera", go.transform).transform;
			b.bubbleCamera = b.cam.gameObject.AddComponent<Camera>();
			b.background = Add<SpriteRenderer>("Background", go.transform);
			b.cameraRenderer = Add<MeshRenderer>("Screen", go.transform);
			b.colors = new Color[4];
			t.smashBubble = b;
		}
	}
}
