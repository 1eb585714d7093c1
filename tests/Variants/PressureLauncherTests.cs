/*
 * Tests the pressure launcher. A gauge button starts a needle swinging, and the needle's angle at
 * the serve sets the launch force through the linked tube. The Button helper routes the button's
 * three sound sources to one silenced source. The test triggers the needle by calling the
 * appear-animation event by hand, serves, then checks the recorded launch speed against the angle.
 */
using StandIn;
using UnityEngine;
using Xunit;
using static Parts;

namespace VariantTests
{
	public class PressureLauncherTests : World
	{
		static FlyingGaugeButtonLauncher Button(Transform parent)
		{
			var b = Arena.Button<FlyingGaugeButtonLauncher>("Gauge Button", parent);
			var c = b.buttonCollider;
			// This flag marks the button's collider as a pressure launcher button.
			c.pressureLauncher = true;
			c.sfx = Silent(c.gameObject.AddComponent<BallLauncherButtonSFX>());
			c.sfx.launcherButton = b;
			c.sfx.source = c.sfx.copterSource = c.sfx.jaugeSource = c.gameObject.AddComponent<AudioSource>();
			c.sfx.jaugeVolumeCurve = new AnimationCurve();
			return b;
		}

		[Fact]
		public void TheNeedlePositionAtTheServeSetsTheLaunchForce()
		{
			FlyingGaugeButtonLauncher button = null;
			AiguilleManager needle = null;
			var a = Rig.Start<MatchVariantPressureLauncher>(out var v, (_, x) =>
			{
				x.defaultLauncherButton = x.defaultLauncherTube = false;
				button = Button(x.mainContainer.transform);
				needle = Add<AiguilleManager>("Needle", x.mainContainer.transform, 0f, 4f);
				needle.pressureBallLauncher = Arena.Launcher<BallLauncher>("Pressure Tube", x.mainContainer.transform);
				needle.acceleration = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
				needle.duration = 1f;
				needle.force = new MinMax(10f, 30f);
				needle.midAngle = 5f;
				needle.maxAngle = 10f;
				button.aiguilleManager = needle;
			}, 1, 7);
			Assert.False(a.launcher.gameObject.activeSelf || a.button.gameObject.activeSelf);
			Assert.True(Arena.RunUntil(() => !button.Hidden, 3f));

			// The button's appear animation brings the press up and starts the needle swinging.
			button.StartAiguilleMove();
			Engine.Run(0.3f);
			float launched = 0f;
			// OnLaunch records the ball's speed at the moment it is launched.
			a.ball.OnLaunch += () => launched = a.ball.rb2d.velocity.magnitude;
			a.PressServe(button);
			Engine.Run(0.1f);
			float angle = needle.transform.eulerAngles.z;
			// 0.4 s after the needle starts, its angle must lie between 2 and 4 degrees.
			Assert.InRange(angle, 2f, 4f);
			Assert.True(Arena.RunUntil(() => launched > 0f, 1f));
			// The needle must hold that angle until the launch.
			Assert.Equal(angle, needle.transform.eulerAngles.z, 4);
			// Angle 0..10 spans the forces 10..30.
			Assert.Equal(10f + 2f * angle, launched, 1);

			Rig.Stopped(a, v);
			// After the stop, the arena launcher's force is 20.
			Assert.Equal(20f, a.launcher.launchForce);
		}
	}
}
