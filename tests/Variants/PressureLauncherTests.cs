using StandIn;
using UnityEngine;
using Xunit;
using static Parts;

namespace VariantsB
{
	public class PressureLauncherTests : World
	{
		static BallLauncher Tube(Transform parent)
		{
			var go = Go("Pressure Tube", parent);
			var l = go.AddComponent<BallLauncher>();
			l.animator = go.AddComponent<Animator>();
			l.rotatingPart = Go("Rotating Part", go.transform, 0f, 1f).transform;
			l.ballAnchor = Go("Ball Anchor", l.rotatingPart, 0f, 1f).transform;
			l.squashStretch = l.rotatingPart.gameObject.AddComponent<SquashAndStretch>();
			l.smokeParticles = go.AddComponent<ParticleSystem>();
			l.repulsor = Go("Repulsor", go.transform);
			l.repulsorTip = Go("Repulsor Tip", go.transform);
			l.sfx = Silent(go.AddComponent<BallLauncherSFX>());
			l.sfx.source = go.AddComponent<AudioSource>();
			return l;
		}

		static FlyingGaugeButtonLauncher Button(Transform parent)
		{
			var b = Add<FlyingGaugeButtonLauncher>("Gauge Button", parent, 0f, 2.5f);
			b.animator = b.gameObject.AddComponent<Animator>();
			b.mainParent = Go("Main Parent", b.transform);
			b.copter = Go("Copter", b.mainParent.transform).transform;
			b.repulserLeft = Go("Repulser Left", b.transform);
			b.repulserRight = Go("Repulser Right", b.transform);
			b.moveSetting = new FrequencyAmplitude(1f, 0.1f);
			var press = Go("Press", b.mainParent.transform);
			Box(press, 1f, 0.3f);
			var c = b.buttonCollider = press.AddComponent<BallLauncherButtonCollider>();
			c.rb2d = Body(press, 0f, true);
			c.slider = press.AddComponent<SliderJoint2D>();
			c.slider.angle = 90f;
			c.slider.limits = new JointTranslationLimits2D { min = -0.4f, max = 0f };
			c.pressureLauncher = true;
			c.sfx = Silent(press.AddComponent<BallLauncherButtonSFX>());
			c.sfx.launcherButton = b;
			c.sfx.source = c.sfx.copterSource = c.sfx.jaugeSource = press.AddComponent<AudioSource>();
			c.sfx.jaugeVolumeCurve = new AnimationCurve();
			return b;
		}

		[Fact]
		public void TheNeedlePositionAtTheServeSetsTheLaunchForce()
		{
			FlyingGaugeButtonLauncher button = null;
			AiguilleManager needle = null;
			var a = RigB.Start<MatchVariantPressureLauncher>(out var v, (_, x) =>
			{
				x.defaultLauncherButton = x.defaultLauncherTube = false;
				button = Button(x.mainContainer.transform);
				needle = Add<AiguilleManager>("Needle", x.mainContainer.transform, 0f, 4f);
				needle.pressureBallLauncher = Tube(x.mainContainer.transform);
				needle.acceleration = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
				needle.duration = 1f;
				needle.force = new MinMax(10f, 30f);
				needle.midAngle = 5f;
				needle.maxAngle = 10f;
				button.aiguilleManager = needle;
			});
			Assert.False(a.launcher.gameObject.activeSelf || a.button.gameObject.activeSelf);
			Assert.True(Arena.RunUntil(() => !button.Hidden, 3f));

			// The button's appear animation: the needle starts swinging and the press comes up.
			button.StartAiguilleMove();
			button.EnableButtonMechanism();
			var press = button.buttonCollider;
			press.slider.connectedAnchor = press.rb2d.position;
			Engine.Run(0.3f);
			float launched = 0f;
			a.ball.OnLaunch += () => launched = a.ball.rb2d.velocity.magnitude;
			press.rb2d.position = press.slider.connectedAnchor + Vector2.up * press.slider.limits.min;
			Engine.Run(0.1f);
			float angle = needle.transform.eulerAngles.z;
			Assert.InRange(angle, 2f, 4f);
			Assert.True(Arena.RunUntil(() => launched > 0f, 1f));
			Assert.Equal(angle, needle.transform.eulerAngles.z, 4);
			// Angle 0..10 spans the forces 10..30.
			Assert.Equal(10f + 2f * angle, launched, 1);

			RigB.Stopped(a, v);
			Assert.Equal(20f, a.launcher.launchForce);
		}
	}
}
