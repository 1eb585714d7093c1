/*
 * Tests the ice rink variant. The floor freezes through StartIceAnim, and releasing a slot pushes
 * the toaster sideways toward that slot's side. Wind gusts push a still ball alternately left and
 * right. Release and Gust each measure one push, and the test uses them only after the floor has
 * frozen. After the stop, a release must add no sideways speed and the ball must stay still
 * sideways.
 */
using System;
using StandIn;
using UnityEngine;
using Xunit;
using static Parts;

namespace VariantTests
{
	public class IceRinkTests : World
	{
		// Toaster 0's slot is held 0.3 s and released; the sideways speed right after the release
		// frame (the bump's own side force only lands at the next physics step).
		static float Release(Arena a, int action)
		{
			var t = a.toasters[0];
			a.Player(0).StandInHold(action);
			Engine.Run(0.3f);
			// Zeroing the velocity just before the release leaves only the speed the release
			// itself adds.
			t.rb2d.velocity = Vector2.zero;
			a.Player(0).StandInRelease(action);
			Engine.Step(1f / 60f);
			return t.rb2d.velocity.x;
		}

		// Runs one whole gust and gives the sideways speed it left on the still ball.
		static float Gust(Arena a)
		{
			a.ball.rb2d.position = new Vector2(0f, 4f);
			a.ball.rb2d.velocity = Vector2.zero;
			// The gust is taken to start when the ball first moves sideways, within 1 s. The extra
			// 0.55 s covers the whole 0.5 s gust.
			Assert.True(Arena.RunUntil(() => a.ball.rb2d.velocity.x != 0f, 1f));
			Engine.Run(0.55f);
			return a.ball.rb2d.velocity.x;
		}

		[Fact]
		public void SlotReleasesPushSidewaysAndWindGustsAlternateSides()
		{
			var ice = Rig.Mat();
			StartIceAnim frost = null;
			var a = Rig.Start<MatchVariantIceRink>(out var v, (arena, x) =>
			{
				var field = Rig.Mat();
				// Both ground renderers get two copies of one plain material, so a swap of slot 1
				// to the ice material shows up.
				arena.terrain.classicGroundSlab.sharedMaterials = arena.terrain.fieldSides.sharedMaterials = new[] { field, field };
				arena.terrain.groundTrapDoors = new MeshRenderer[0];
				x.iceMat = ice;
				x.windAnimator = Rig.Part<Animator>(x, "Wind");
				x.animIntro = Rig.Part<Animator>(x, "Intro");
				x.snowParticle = Rig.Part<ParticleSystem>(x, "Snow");
				x.terrain = Rig.Part<Transform>(x, "Ice Terrain");
				x.scaleAllAxes = new() { x.terrain.gameObject.AddComponent<ScaleAllAxes>() };
				// Both acceleration curves are flat at 1.
				x.acceleration = x.accelerationSnow = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(1f, 1f));
				// Force, duration and wait each have equal bounds, so every gust has the same
				// strength and length.
				x.windForce = new MinMax(10f, 10f);
				x.windDuration = new MinMax(0.5f, 0.5f);
				x.waitDuration = new MinMax(0.8f, 0.8f);
				frost = Rig.Part<StartIceAnim>(x, "Frost");
				frost.iceMat = ice;
				frost.sparkles = frost.gameObject.AddComponent<ParticleSystem>();
				frost.audioSource = frost.gameObject.AddComponent<AudioSource>();
			}, 1, 7);
			Assert.Same(ice, a.terrain.fieldSides.sharedMaterials[1]);
			Assert.False(a.terrain.groundCollider.enabled);
			Assert.True(v.animIntro.GetCurrentAnimatorStateInfo(0).IsName("StartFrozen"));
			// The "StartFrozen" clip's event freezes the floor.
			frost.StartFrozenFloor();
			Engine.Run(1.4f);
			Assert.True(ice.GetFloat("_IceProgress") >= 1f);

			// A left release must give a speed between -2 and -0.5, and a right release one
			// between 0.5 and 2.
			Assert.InRange(Release(a, MyInputs.Left), -2f, -0.5f);
			Assert.InRange(Release(a, MyInputs.Right), 0.5f, 2f);

			Assert.True(a.Serve());
			a.ball.rb2d.gravityScale = 0f;
			float first = Gust(a), second = Gust(a);
			// With force 10 the ball ends at a sideways speed of about 5. The next gust gives the
			// same speed with the opposite sign.
			Assert.Equal(5f, Math.Abs(first), 0);
			Assert.Equal(-first, second, 1);

			Rig.Stopped(a, v);
			Assert.NotSame(ice, a.terrain.fieldSides.sharedMaterials[1]);
			Assert.True(v.animIntro.GetCurrentAnimatorStateInfo(0).IsName("Stopped"));
			// After the stop, a release adds nothing, and over 1 s no gust moves the ball
			// sideways.
			Assert.Equal(0f, Release(a, MyInputs.Left));
			a.ball.rb2d.velocity = Vector2.zero;
			Engine.Run(1f);
			Assert.Equal(0f, a.ball.rb2d.velocity.x);
		}
	}
}
