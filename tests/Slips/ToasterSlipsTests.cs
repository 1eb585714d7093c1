/*
 * Checks toaster behaviour. A grounded bump must hide a burnt toast below at either tilt, and
 * TerrainFloor must report hidden and reach its down position. SmashBubble must turn its bubble
 * off once its toaster hides. Each death must emit 60 explosion particles, and a hit that doesn't
 * end a two-life point must emit 30. Slot smoke must hold at smokeRate while held and stop on
 * release, and the air bump sound must follow the bump curve.
 */
using StandIn;
using UnityEngine;
using Xunit;

namespace Slips
{
	public class ToasterSlipsTests : World
	{
		/// <summary>
		/// Creates an active object holding one T and returns that component.
		/// </summary>
		static T Make<T>(string name) where T : Component => new GameObject(name, typeof(T)).GetComponent<T>();

		/// <summary>
		/// Wraps one one-second clip in a new clip set.
		/// </summary>
		static AudioClipSet Sound(string name)
		{
			var set = ScriptableObject.CreateInstance<AudioClipSet>();
			set.clips = new[] { new AudioClip(name, 1f) };
			return set;
		}

		[Theory]
		[InlineData(10f)]
		[InlineData(-10f)]
		public void ABumpingToasterTiltedEitherWayCrushesABurntToast(float tilt)
		{
			new GameObject("Crumbs", typeof(ParticleSystem), typeof(BreadCrumbs));
			new GameObject("ToastSound", typeof(AudioSource), typeof(SFXToast));
			GameObject toastGo = Off.Make("Toast", typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(MeshRenderer), typeof(ToastColor));
			toastGo.layer = 11;
			toastGo.transform.position = new Vector3(0f, -1f, 0f);
			toastGo.GetComponent<Rigidbody2D>().gravityScale = 0f;
			var toast = toastGo.AddComponent<Toast>();
			toast.toastColor = toastGo.GetComponent<ToastColor>();
			// The toast lies 1 unit below the toaster with no gravity and a burned ratio of 1.
			toast.burnedRatio = 1f;
			toastGo.SetActive(true);

			GameObject toaster = Off.Make("Toaster", typeof(GroundCheck));
			// Tilting by 10° both ways checks that the crush works whichever way the toaster
			// leans.
			toaster.transform.rotation = Quaternion.Euler(0f, 0f, tilt);
			var check = toaster.GetComponent<GroundCheck>();
			check.bottomLineSize = 0.5f;
			toaster.AddComponent<StepOnToast>().toaster = toaster.transform;
			toaster.SetActive(true);
			// The step lets both objects wake before the bump.
			Engine.Step(0.02f);

			check.BumpFromGround();
			Assert.True(check.CheckGrounded());
			Assert.True(toast.Hidden);
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void TerrainFloorReportsHiddenWhileDown()
		{
			var floor = Make<TerrainFloor>("Floor");
			floor.downPosition = new Vector3(0f, -3f, 0f);
			floor.Hide();
			Assert.True(floor.Hidden);
			// After 1.1 s the floor rests at its down height of -3.
			Engine.Run(1.1f);
			Assert.Equal(-3f, floor.transform.position.y, 3);
			floor.ShowInstant();
			Assert.False(floor.Hidden);
		}

		[Fact]
		public void SmashBubbleStaysOffForAHiddenToaster()
		{
			var holder = new GameObject("Prefabs");
			holder.SetActive(false);
			var model = Make<ToasterModelInfos>("Model");
			model.transform.SetParent(holder.transform);
			var config = ScriptableObject.CreateInstance<GamePlayerConfig>();
			config.joined = true;
			config.toasterSkin = ScriptableObject.CreateInstance<ToasterSkin>();
			config.toasterSkin.skinModel = model;

			GameObject go = Off.Make("Toaster", typeof(Rigidbody2D));
			go.GetComponent<Rigidbody2D>().gravityScale = 0f;
			var toaster = go.AddComponent<Toaster>();
			toaster.playerConfig = config;
			toaster.modelParentObj = new GameObject("ModelParent").transform;
			toaster.modelParentObj.position = new Vector3(0f, -20f, 0f);
			toaster.leftSlot = Make<ToasterSlotButton>("Left");
			toaster.rightSlot = Make<ToasterSlotButton>("Right");
			toaster.overlapDetector = Make<ToasterOverlapDetector>("Overlap");
			toaster.overlapDetector.gameObject.AddComponent<BoxCollider2D>();
			go.SetActive(true);

			GameObject b = Off.Make("SmashBubble", typeof(Camera), typeof(MeshRenderer), typeof(SpriteRenderer));
			var bubble = b.AddComponent<SmashBubble>();
			bubble.toaster = toaster;
			bubble.bubble = new GameObject("Bubble");
			bubble.cam = new GameObject("BubbleCam").transform;
			bubble.bubbleCamera = b.GetComponent<Camera>();
			bubble.cameraRenderer = b.GetComponent<MeshRenderer>();
			bubble.background = b.GetComponent<SpriteRenderer>();
			bubble.colors = new Color[4];
			b.SetActive(true);

			Engine.Step(0.02f);
			// The bubble is on before the hide, so its later off state comes from the toaster
			// hiding.
			Assert.True(bubble.bubble.activeSelf);
			toaster.Hide();
			Engine.Run(0.1f);
			Assert.False(bubble.bubble.activeSelf);
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void EveryDeathEmitsTheSetCountsAndAHitHalfOfThem()
		{
			var a = ToasterRig.Arena();
			var life = a.toasters[0].toasterLife;
			var particles = life.toasterExplode.explosion.items[0].particleSystem;
			// Damage waits 0.6 s and clears the particles, so the count it returns comes from this
			// hit alone.
			int Damage()
			{
				Engine.Run(0.6f);
				particles.Clear();
				life.TakeDamage();
				return particles.particleCount;
			}

			for (int death = 0; death < 3; death++)
			{
				Assert.Equal(60, Damage());
				Match.StartNewPoint();
			}
			// With two lives, the first hit of the new point emits 30, half of a death's 60, and
			// the second hit emits the full 60.
			life.fullLife = 2;
			Match.StartNewPoint();
			Assert.Equal(30, Damage());
			Assert.Equal(60, Damage());
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void SlotSmokeStaysOnWhileHeldDeepWithBread()
		{
			var a = ToasterRig.Arena();
			var slot = a.toasters[0].leftSlot;
			// The left slot starts with bread in it.
			Assert.True(slot.ejector.hasObject);
			a.Player(0).StandInHold(MyInputs.Left);
			Engine.Run(1f);
			// The rate is checked on four frames in a row, so a single frame that drops the smoke
			// would fail.
			for (int frame = 0; frame < 4; frame++)
			{
				Engine.Step(1f / 60f);
				Assert.Equal(slot.smokeRate, slot.smokeParticles.particles.emission.rateOverTime.constant);
			}
			a.Player(0).StandInRelease(MyInputs.Left);
			Engine.Run(0.1f);
			Assert.Equal(0f, slot.smokeParticles.particles.emission.rateOverTime.constant);
		}

		[Fact]
		public void AirBumpSoundFollowsTheBumpCurve()
		{
			Engine.Run(10f, 1f); // the jump sound throttle is shared by every toaster, across tests too
			GameObject go = Off.Make("Toaster", typeof(Rigidbody2D), typeof(AudioSource), typeof(ToasterSFX));
			var rb = go.GetComponent<Rigidbody2D>();
			rb.gravityScale = 0f;
			var toaster = go.AddComponent<ToasterBase>();
			var slot = Make<ToasterSlotButton>("Slot");
			toaster.leftSlot = toaster.rightSlot = slot;
			slot.toaster = toaster;
			var sfx = go.GetComponent<ToasterSFX>();
			sfx.slotSource = go.GetComponent<AudioSource>();
			sfx.volumeMultiplier = 0.5f;
			sfx.audioSettings = ScriptableObject.CreateInstance<ToasterAudioStyle>();
			sfx.audioSettings.bigJumpSound = Sound("big");
			sfx.audioSettings.smallJumpSound = Sound("small");
			var bump = go.AddComponent<ToasterBump>();
			// The curve falls in a straight line from 1 at 0 to 0 at 1.
			bump.yoshiBumps.bumpForceCurve = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(1f, 0f));
			go.SetActive(true);
			Engine.Step(0.02f);

			// A first bump marks the ground time and lifts the toaster 1 unit, then waits 0.2 s.
			// Any other bump waits 0.5 s before the slot release. The returned volume is the last
			// one-shot played.
			float AirBump(bool first)
			{
				if (first)
				{
					bump.MarkGroundedTime();
					rb.position += Vector2.up;
				}
				Engine.Run(first ? 0.2f : 0.5f);
				bump.OnSlotRelease(slot, 1f);
				return sfx.slotSource.lastOneShotVolume;
			}

			// The first bump plays at 0.5, the multiplier times the curve's 1. One 0.5 s later
			// plays near 0.25, the multiplier times the curve's 0.5. A new first bump returns to
			// 0.5.
			Assert.Equal(0.5f, AirBump(true), 3);
			Assert.Equal(0.25f, AirBump(false), 1);
			Assert.Equal(0.5f, AirBump(true), 3);
			Assert.Empty(Engine.Errors);
		}
	}
}
