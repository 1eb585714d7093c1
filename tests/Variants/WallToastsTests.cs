/*
 * Tests for two wall-toast match variants, each built through Rig with its parts made in the setup
 * callback so they exist before the variant's Awake. The centre variant races two clamped switch
 * buttons; the first pressed lights its side and arms a wall launcher that serves the ball. The
 * goals variant holds a fall wall whose 2D toasts, once moved, release kinematic 3D toasts. Every
 * test advances the engine by fixed seconds, checks state, then ends with Rig.Stopped to confirm
 * the arena is restored.
 */
using System.Linq;
using Resetables;
using UnityEngine;
using Xunit;
using static Parts;

namespace VariantTests
{
	public class WallToastsTests : World
	{
		/// <summary>
		/// Lamp and bottom button get separate materials, so each renderer's colour can be read on
		/// its own; green and black are the colours compared after a press.
		/// </summary>
		static ButtonLightSwitch Light(MatchVariant v, string name)
		{
			var light = Rig.Part<ButtonLightSwitch>(v, name);
			light.gameObject.AddComponent<MeshRenderer>().sharedMaterial = Rig.Mat();
			light.bottomButton = Rig.Part<MeshRenderer>(v, name + " Bottom");
			light.bottomButton.sharedMaterial = Rig.Mat();
			light.audioSource = light.gameObject.AddComponent<AudioSource>();
			light.on = Color.green;
			light.off = Color.black;
			return light;
		}

		/// <summary>
		/// Clamped to a y of 1 to 1.5; tests press a button by placing its body at y 1.5, the top
		/// of that range, and ResetableObject puts it back on a new point.
		/// </summary>
		static Rigidbody2DVerticalClamp Button(MatchVariant v, float x)
		{
			var go = Go("Switch Button", v.mainContainer.transform, x, 1f);
			Body(go, 0f);
			Box(go, 1f, 0.3f);
			var clamp = go.AddComponent<Rigidbody2DVerticalClamp>();
			clamp.rb2d = go.GetComponent<Rigidbody2D>();
			clamp.range = new MinMax(1f, 1.5f);
			go.AddComponent<ResetableObject>();
			return clamp;
		}

		// The centre variant's parts: its wall prefab, the two lights, a switch on each button and
		// the wall launcher.
		static BallLauncherWallToastsCenter Centre(MatchVariantWallToastsCenter w, SwitchOnMechanism[] switches, ButtonLightSwitch[] lights)
		{
			// With both defaults off, the arena's own launcher and button stay inactive while the
			// variant runs, as the first test asserts.
			w.defaultLauncherTube = w.defaultLauncherButton = false;
			w.anim = w.gameObject.AddComponent<Animation>();
			w.spawnPuff = w.gameObject.AddComponent<ParticleSystem>();
			var holder = Go("Wall (prefab)");
			// An inactive holder keeps the prefab out of play; the variant's clone appears as
			// "Wall(Clone)" under the container and is gone after stop.
			holder.SetActive(false);
			w.wallPrefab = Go("Wall", holder.transform);
			Box(w.wallPrefab, 0.5f, 4f);
			lights[0] = Light(w, "Left Light");
			lights[1] = Light(w, "Right Light");
			var buttons = new[] { Button(w, -7f), Button(w, 7f) };
			// Index 0 is the left side with its button at x -7, index 1 the right at x 7; each
			// switch also holds the other button, which ends kinematic when this side wins, and
			// both share one lights array.
			for (int i = 0; i < 2; i++)
			{
				var s = Rig.Part<SwitchOnMechanism>(w, i == 0 ? "Left Switch" : "Right Switch");
				s.matchVariant = w;
				s.left = i == 0;
				s.right = i == 1;
				s.anim = s.gameObject.AddComponent<Animation>();
				s.anim.AddClip(new AnimationClip("Mechanism", 2f), i == 0 ? "StartLeftMechanism" : "StartRightMechanism");
				s.button = buttons[i];
				s.otherButton = buttons[1 - i];
				s.buttonLightSwitches = lights;
				s.audioSources = new[] { s.gameObject.AddComponent<AudioSource>(), s.gameObject.AddComponent<AudioSource>() };
				switches[i] = s;
			}
			// Serve velocity is launchForce times a unit vector at -40 degrees, so with 10 the
			// ball leaves at ten times that vector; the 0.3 s fireDelay fits inside the one-second
			// wait below.
			var launcher = Rig.Part<BallLauncherWallToastsCenter>(w, "Wall Launcher", 0f, 6f);
			launcher.matchVariant = w;
			launcher.anim = launcher.gameObject.AddComponent<Animation>();
			launcher.launchForce = 10f;
			launcher.fireDelay = 0.3f;
			launcher.squashStretch = launcher.gameObject.AddComponent<SquashAndStretch>();
			launcher.smokeParticles = launcher.gameObject.AddComponent<ParticleSystem>();
			launcher.buttonLightSwitches = lights;
			launcher.sfx = Silent(launcher.gameObject.AddComponent<BallLauncherSFX>());
			launcher.sfx.source = launcher.gameObject.AddComponent<AudioSource>();
			launcher.ballAnchor = launcher.transform;
			return launcher;
		}

		[Fact]
		public void TheFirstSideToPressItsSwitchServesAndAToastIsKeptInPlayUntilThen()
		{
			BallLauncherWallToastsCenter launcher = null;
			var switches = new SwitchOnMechanism[2];
			var lights = new ButtonLightSwitch[2];
			var a = Rig.Start<MatchVariantWallToastsCenter>(out var v, (_, w) => launcher = Centre(w, switches, lights));
			var (left, right) = (switches[0], switches[1]);
			Assert.True(v.anim.IsPlaying("StartVariant"));
			Assert.NotNull(v.mainContainer.transform.Find("Wall(Clone)"));
			Assert.True(a.ball.Hidden && !a.launcher.gameObject.activeSelf && !a.button.gameObject.activeSelf);
			// While the centre variant runs the right slot ejects with 3 to 26; after stop the
			// left slot reads 2 to 25.
			Assert.All(Toaster.Currents, t => Assert.Equal(new MinMax(3, 26), t.rightSlot.ejector.ejectForce));

			// Before the serve a toast comes back at the centre whenever none is left.
			Toast.HideAll();
			// With no toast left, one respawns at the origin within 0.1 s and the spawn puff shows
			// 6 particles.
			Rig.Run(0.1f);
			Assert.Single(Toast.Active);
			Assert.Equal(Vector3.zero, Toast.Active[0].transform.position);
			Assert.Equal(6, v.spawnPuff.particleCount);

			// Left is pressed 0.1 s before right, so after 1.2 s only the left flag is set and
			// only its mechanism clip plays.
			left.button.rb2d.position = new Vector2(-7f, 1.5f);
			Rig.Run(0.1f);
			right.button.rb2d.position = new Vector2(7f, 1.5f);
			Rig.Run(1.2f);
			Assert.True(v.left && !v.right);
			Assert.True(left.anim.IsPlaying("StartLeftMechanism"));
			Assert.False(right.anim.isPlaying);
			Assert.Equal(RigidbodyType2D.Kinematic, right.button.rb2d.bodyType);
			Assert.Equal((Color.green, Color.black), (lights[0].GetComponent<MeshRenderer>().material.color, lights[1].GetComponent<MeshRenderer>().material.color));

			// The mechanism clip sets fireLeft at its end, as the animation would.
			launcher.fireLeft = true;
			Assert.True(Arena.RunUntil(() => !a.ball.Hidden, 1f));
			Assert.Equal(Vector2Ext.DegToVector2(-40f) * 10f, a.ball.rb2d.velocity);
			// After the serve, hiding every toast brings none back within 0.6 s, and the launcher
			// plays its left-side stop clip.
			Toast.HideAll();
			Rig.Run(0.6f);
			Assert.Empty(Toast.Active);
			Assert.True(launcher.anim.IsPlaying("StopVariantLeft"));

			Rig.Stopped(a, v);
			Assert.Null(v.mainContainer.transform.Find("Wall(Clone)"));
			Assert.All(Toaster.Currents, t => Assert.Equal(new MinMax(2, 25), t.leftSlot.ejector.ejectForce));
		}

		/// <summary>
		/// Two 2D toasts sit at x -8 and 8; each side has two kinematic 3D toasts and a force
		/// multiplier of 1 to 2, and every toast is resettable.
		/// </summary>
		static FallWallManager FallWall(MatchVariant w)
		{
			var wall = Rig.Part<FallWallManager>(w, "Fall Wall");
			wall.forceMultiplier = new MinMax(1f, 2f);
			wall.toasts2D = new[] { Body(Go("Toast 2D", wall.transform, -8f, 1f), 0f), Body(Go("Toast 2D", wall.transform, 8f, 1f), 0f) };
			wall.toasts3DL = new[] { Rig.Part<Rigidbody>(w, "Toast 3D L"), Rig.Part<Rigidbody>(w, "Toast 3D L") };
			wall.toasts3DR = new[] { Rig.Part<Rigidbody>(w, "Toast 3D R"), Rig.Part<Rigidbody>(w, "Toast 3D R") };
			foreach (var t in wall.toasts3DL) t.isKinematic = true;
			foreach (var t in wall.toasts3DR) t.isKinematic = true;
			foreach (Component t in wall.toasts2D.Concat<Component>(wall.toasts3DL).Concat(wall.toasts3DR))
				t.gameObject.AddComponent<ResetableObject>();
			return wall;
		}

		[Fact]
		public void TheToastWallsFallOnceAToastOfTheirsIsKnockedOut()
		{
			FallWallManager wall = null;
			var a = Rig.Start<MatchVariantWallToastsGoals>(out var v, (_, w) => wall = FallWall(w));
			Rig.Run(0.5f);
			// Half a second with no 2D toast moved leaves the 3D toasts kinematic.
			Assert.True(wall.toasts3DL[1].isKinematic && wall.toasts3DR[1].isKinematic);

			wall.toasts2D[1].velocity = new Vector2(-5f, 0f);
			wall.toasts2D[0].velocity = new Vector2(5f, 0f);
			Rig.Run(0.2f);
			Assert.All(wall.toasts3DL, t => Assert.False(t.isKinematic));
			Assert.All(wall.toasts3DR, t => Assert.False(t.isKinematic));
			// Both 2D toasts moved in the same frame, yet each 3D toast gets one impulse of 5 x [1, 2].
			Assert.All(wall.toasts3DL, t => Assert.InRange(Mathf.Abs(t.velocity.x), 5f, 10f));
			Assert.All(wall.toasts3DR, t => Assert.InRange(Mathf.Abs(t.velocity.x), 5f, 10f));

			Rig.Stopped(a, v);
		}

		[Fact]
		public void TheToastWallsStandAgainWhenTheVariantIsDrawnAgain()
		{
			FallWallManager wall = null;
			var a = Rig.Start<MatchVariantWallToastsGoals>(out var v, (_, w) => wall = FallWall(w));
			Rig.Run(0.5f);
			wall.toasts2D[1].velocity = new Vector2(-5f, 0f);
			Rig.Run(0.2f);

			// Only one variant was added, so the new point draws it again; the moved 2D toast is
			// back at (8, 1) and the 3D toasts kinematic.
			Match.StartNewPoint();
			Rig.Run(0.5f);
			Assert.Same(v, MatchVariant.Current);
			Assert.Equal(new Vector2(8f, 1f), wall.toasts2D[1].position);
			Assert.All(wall.toasts3DL, t => Assert.True(t.isKinematic));
			Assert.All(wall.toasts3DR, t => Assert.True(t.isKinematic));

			Rig.Stopped(a, v);
		}

		[Fact]
		public void NoSwitchIsPressedWhenTheCentreIsDrawnAgain()
		{
			var switches = new SwitchOnMechanism[2];
			var a = Rig.Start<MatchVariantWallToastsCenter>(out var v, (_, w) => Centre(w, switches, new ButtonLightSwitch[2]));
			switches[0].button.rb2d.position = new Vector2(-7f, 1.5f);
			Rig.Run(1.2f);
			Assert.Equal(1.5f, switches[1].button.rb2d.position.y, 3);

			// The new point clears both side flags, and a fresh left press registers within 0.1 s.
			Match.StartNewPoint();
			Rig.Run(0.5f);
			Assert.Same(v, MatchVariant.Current);
			Assert.False(v.left || v.right);
			switches[0].button.rb2d.position = new Vector2(-7f, 1.5f);
			Rig.Run(0.1f);
			Assert.True(v.left);

			Rig.Stopped(a, v);
		}
	}
}
