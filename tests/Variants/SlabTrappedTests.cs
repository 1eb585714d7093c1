/*
 * Tests the trapped slab variant. Three slabs eject in turn, but only after the ball is fired. A
 * slab throws up the bodies lying on it while doingEjection is set. After a stop, playing the
 * variant again without a serve ejects nothing. Ejects samples each slab's Animation on every step
 * and records the rising edges.
 */
using System.Collections.Generic;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;
using static Parts;

namespace VariantTests
{
	public class SlabTrappedTests : World
	{
		// Runs for a while and lists the slabs whose eject clip starts, in order.
		static List<int> Ejects(MatchVariantSlabTrapped v, float seconds)
		{
			var started = new List<int>();
			var playing = new bool[v.slabTrappeds.Count];
			Arena.RunUntil(() =>
			{
				for (int i = 0; i < playing.Length; i++)
				{
					bool now = v.slabTrappeds[i].GetComponent<Animation>().isPlaying;
					if (now && !playing[i]) started.Add(i);
					playing[i] = now;
				}
				// Returning false keeps the sampling going for the full time, and the result of
				// RunUntil is not used.
				return false;
			}, seconds);
			return started;
		}

		[Fact]
		public void RandomSlabsEjectOnceTheBallIsFired()
		{
			var a = Rig.Start<MatchVariantSlabTrapped>(out var v, (_, x) =>
			{
				// The slabs rest at the height their clip gives them, under a raised parent.
				var row = Go("Slabs", x.mainContainer.transform, 0f, 5.31f);
				x.slabTrappeds = new[] { -3f, 0f, 3f }.Select(px =>
				{
					var s = Add<SlabTrapped>("Slab", row.transform, px);
					Box(s.gameObject, 2.8f, 0.5f);
					s.gameObject.AddComponent<Animation>().clip = new AnimationClip("Eject", 0.5f);
					s.wiggle = s.gameObject.AddComponent<Wiggle>();
					s.audioSource = s.gameObject.AddComponent<AudioSource>();
					s.physcsObjectsInSlab = new List<Rigidbody2D>();
					s.ejectForce = 1f;
					return s;
				}).ToList();
				// timeBeforeEject has equal bounds, so every wait is 1 s.
				x.timeBeforeEject = new MinMax(1f, 1f);
			}, 1, 7);
			// The classic ground slab is hidden while this variant runs.
			Assert.False(a.terrain.classicGroundSlab.gameObject.activeSelf);
			Assert.True(Arena.RunUntil(() => a.ServeReady, 2f));
			Assert.Empty(Ejects(v, 0.5f));

			a.PressServe();
			var ejects = Ejects(v, 2.6f);
			Assert.Equal(3, ejects.Count);
			// All three slabs eject within 2.6 s, and the first slab to eject must not be index 2.
			Assert.NotEqual(2, ejects[0]);

			// While its clip ejects, a slab throws up what lies on it.
			var slab = v.slabTrappeds[1];
			var toast = a.toastPool.SpawnToast(slab.transform.position + Vector3.up * 0.3f, Quaternion.identity);
			Engine.Run(0.05f);
			// After 0.05 s, the toast resting on slab 1 must appear in that slab's list of bodies.
			Assert.Contains(toast.rb2D, slab.physcsObjectsInSlab);
			// doingEjection is set by hand, as during the clip. One step later the toast must be
			// moving up.
			slab.doingEjection = true;
			Engine.Step(1f / 60f);
			Assert.True(toast.rb2D.velocity.y > 0f);
			slab.doingEjection = false;

			Rig.Stopped(a, v);
			a.handler.PlayVariant(v);
			// Played again without a serve, the variant ejects nothing in 1.5 s.
			Assert.Empty(Ejects(v, 1.5f));
			Rig.Stopped(a, v);
		}
	}
}
