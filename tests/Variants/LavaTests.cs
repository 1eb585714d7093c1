/*
 * Runs the lava variant from start to stop. Before the serve, the ground sinks, seven slabs rise,
 * the ambient light moves toward red, and the cascade's progress lifts the lava surface. After the
 * serve, the slabs follow their formation. A toaster dropped into the burning area dies and is
 * thrown upward. Stopping returns the ground and the ambient light.
 */
using UnityEngine;
using Xunit;
using static Parts;

namespace VariantTests
{
	public class LavaTests : World
	{
		[Fact]
		public void TheGroundDropsSlabsCycleAfterTheServeAndLavaBurnsAndEjects()
		{
			var slabs = new Rigidbody2D[7];
			LavaCascadeTween cascade = null;
			Color ambient = RenderSettings.ambientLight;
			var a = Rig.Start<MatchVariantLava>(out var v, (_, l) =>
			{
				l.lightColor = Color.red;
				l.firstWait = 0.5f;
				l.formationDuration = 0.5f;
				l.platforms = Rig.Part<LavaSlabsPlatforms>(l, "Slabs");
				l.platforms.transitionDuration = 1f;
				for (int i = 0; i < 7; i++)
					slabs[i] = Body(Go("Slab", l.platforms.transform, i * 2f - 6f, -12f), 0f, true);
				// Set assigns the slabs field by name.
				Set(l.platforms, "slabs", slabs);
				l.burningArea = Rig.Part<BurningArea>(l, "Lava", 0f, -5f);
				Box(l.burningArea.gameObject, 20f, 2f, 0f, true);
				l.drawTV = Rig.Hideable(l, "Draw TV");
				cascade = Rig.Part<LavaCascadeTween>(l, "Cascade");
				cascade.lavaSurface = Go("Lava Surface", cascade.transform).transform;
				// With progress 1, the surface is expected at the top of this range, -6.
				cascade.lavaSurfaceY = new MinMax(-12f, -6f);
				cascade.particles = cascade.gameObject.AddComponent<ParticleSystem>();
			});
			Rig.Run(1.6f);
			// The ground's tween ends at its target; the slabs rose flat; the light is turning red.
			Assert.Equal(-10f, a.terrain.groundVisual.transform.localPosition.y);
			Assert.All(slabs, s => Assert.Equal(-8.7845f, s.position.y, 3));
			Assert.NotEqual(ambient, RenderSettings.ambientLight);
			// The cascade's animation drives its progress: the lava surface rises and bubbles.
			cascade.progress = 1f;
			Rig.Run(0.05f);
			Assert.Equal(-6f, cascade.lavaSurface.localPosition.y);
			Assert.True(cascade.particles.isPlaying);

			Assert.True(a.Serve());
			Rig.Run(1.2f);
			// In this formation, 1 means a slab fully risen at -8.7845 and 0 fully sunk at -15.
			// For example, 0.8 gives -15 + 0.8 × 6.2155 ≈ -10.028, and the middle slab is at the
			// bottom.
			float[] formation0 = { 1, 1, 0.8f, 0, 0.8f, 1, 1 };
			for (int i = 0; i < 7; i++)
				Assert.Equal(Mathf.Lerp(-15f, -8.7845f, formation0[i]), slabs[i].position.y, 3);
			Rig.Run(1.6f);
			// 1.6 s later the middle slab has moved off -15.
			Assert.NotEqual(-15f, slabs[3].position.y, 1);
			Assert.Equal(Color.red, RenderSettings.ambientLight);

			var t = a.toasters[3];
			// Removing the constraints lets the toaster move. At (6, -5) it sits inside the
			// burning box, 20 wide and centred at (0, -5).
			t.rb2d.constraints = RigidbodyConstraints2D.None;
			t.rb2d.position = new Vector2(6f, -5f);
			Rig.Run(0.05f);
			Assert.True(t.toasterLife.isDead);
			// The toaster must be dead and moving upward faster than 5 units/s.
			Assert.True(t.rb2d.velocity.y > 5f);

			Rig.Stopped(a, v);
			Assert.Equal(-0.5f, a.terrain.groundVisual.transform.localPosition.y);
			Assert.Equal(ambient, RenderSettings.ambientLight);
		}
	}
}
