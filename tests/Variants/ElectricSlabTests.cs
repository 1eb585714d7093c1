/*
 * Drives the electric slab variant through a rigged scene with three slabs, a prop on a rail, an
 * anchor and an arc line. The first test watches each slab's second material to count flashes
 * until the arc shows, then finds the slab that flashed three times. It checks that a toast on the
 * arc's line is burned and held until the variant stops. The second test stops the variant, plays
 * it again without a serve, and checks that the rail and the arc stay idle.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;
using static Parts;

namespace VariantTests
{
	public class ElectricSlabTests : World
	{
		/// <summary>
		/// Each timing is fixed: randomWaitTime has equal bounds, so every wait is 0.5 s and the
		/// runs repeat exactly.
		/// </summary>
		static Arena Start(out MatchVariantElectricSlab v, Material on)
		{
			return Rig.Start(out v, (_, x) =>
			{
				x.on = on;
				x.off = Rig.Mat();
				x.prop = Rig.Renderer(x.mainContainer.transform, "Prop", 4, 0f, 7f);
				x.ancorStartPos = Go("Anchor", x.prop.transform).transform;
				x.slabs = new[] { -4f, 0f, 4f }.Select(px => Rig.Renderer(x.mainContainer.transform, "Slab", 2, px, -0.25f)).ToArray();
				x.spark = Rig.Part<ParticleSystem>(x, "Spark");
				x.electricArc = Rig.Part<LineRenderer>(x, "Arc");
				x.electricArc.gameObject.SetActive(false);
				x.railTimeTravel = 2f;
				x.arcDuration = 2f;
				x.randomWaitTime = new MinMax(0.5f, 0.5f);
			}, 1, 7);
		}

		[Fact]
		public void ARandomSlabFlashesThriceThenTheArcPinsAndBurnsWhatItHitsUntilStopped()
		{
			var on = Rig.Mat();
			var a = Start(out var v, on);
			Assert.True(a.Serve());
			// With gravity off, the ball stays parked at (9, 6), clear of the slabs at x -4, 0 and
			// 4.
			a.ball.rb2d.gravityScale = 0f;
			a.ball.rb2d.position = new Vector2(9f, 6f);

			// Counts the flashes of each slab until the arc strikes.
			var flashes = new int[3];
			var lit = new bool[3];
			Assert.True(Arena.RunUntil(() =>
			{
				for (int i = 0; i < 3; i++)
				{
					bool now = v.slabs[i].sharedMaterials[1] == on;
					// A flash is counted only on a rising edge, when a slab turns on after being
					// off, so a light held over several frames counts once.
					if (now && !lit[i]) flashes[i]++;
					lit[i] = now;
				}
				return v.electricArc.gameObject.activeSelf;
			}, 4f));
			// IndexOf returns -1 if no slab reached three flashes. The total of three then proves
			// that no other slab lit at all.
			int slab = System.Array.IndexOf(flashes, 3);
			Assert.Equal(3, flashes.Sum());
			Assert.True(slab >= 0);

			// A toast on the arc's line is caught: burned, and held where it was hit.
			Vector3 from = v.ancorStartPos.position, to = v.slabs[slab].transform.position;
			// The toast is spawned halfway between the anchor and the struck slab, so it lies on
			// the arc's line.
			var toast = a.toastPool.SpawnToast(Vector3.Lerp(from, to, 0.5f), Quaternion.identity);
			Engine.Step(1f / 60f);
			Assert.Equal(1f, toast.burnedRatio);
			Vector2 caught = toast.rb2D.position;
			// A free toast pushed at 3 units/s for 0.3 s would travel about 0.9, so staying within
			// 0.1 shows it is pinned.
			toast.rb2D.velocity = new Vector2(3f, 0f);
			Engine.Run(0.3f);
			Assert.True(Vector2.Distance(caught, toast.rb2D.position) < 0.1f);

			// Stopped mid-arc: the arc and the slab's light go out.
			Rig.Stopped(a, v);
			Assert.False(v.electricArc.gameObject.activeSelf);
			Assert.NotSame(on, v.slabs[slab].sharedMaterials[1]);
			toast.rb2D.velocity = new Vector2(3f, 0f);
			Engine.Run(0.3f);
			// After the stop the same push carries the toast more than 0.5, so the hold has been
			// released.
			Assert.True(toast.rb2D.position.x - caught.x > 0.5f);
		}

		[Fact]
		public void DrawnAgainTheRailWaitsForTheServe()
		{
			var a = Start(out var v, Rig.Mat());
			Assert.True(Arena.RunUntil(() => a.ServeReady, 5f));
			a.PressServe();
			float x = v.prop.transform.position.x;
			// The prop's x changing after the serve shows the rail has started moving.
			Assert.True(Arena.RunUntil(() => v.prop.transform.position.x != x, 2f));
			Rig.Stopped(a, v);

			// The variant is played again with no serve. Over 4 s the prop must not move and the
			// arc must stay off.
			a.handler.PlayVariant(v);
			x = v.prop.transform.position.x;
			Rig.Run(4f);
			Assert.Equal(x, v.prop.transform.position.x);
			Assert.False(v.electricArc.gameObject.activeSelf);
		}
	}
}
