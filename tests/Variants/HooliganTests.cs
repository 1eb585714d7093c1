/*
 * Tests the hooligan variant with two hand-built bots. The intruder starts at the ceiling with
 * gravity 1, and security starts on the right with gravity 0. The test calls the entrance
 * animation's event methods by hand, in order: GoHooligan, LightOff, then GoSecurity. It checks
 * that the intruder falls through the entrance and presses its slots, and that security presses
 * the slot on the intruder's side and switches when the intruder moves. Stopping must restore the
 * ceiling collider, the trap position, the ambient colour, the camera material and the pixelate
 * amount.
 */
using UnityEngine;
using Xunit;
using static Parts;

namespace VariantTests
{
	public class HooliganTests : World
	{
		// A bot: body, box, two slots (no ejector); gravity only for the intruder, which falls in.
		static T Bot<T>(MatchVariant v, float x, float y, float gravity) where T : ToasterBase
		{
			var go = Go(typeof(T).Name, v.mainContainer.transform, x, y, Parts.Toaster);
			// FreezeRotation keeps each bot upright while it falls or drives, so the slot sides
			// stay meaningful.
			Body(go, gravity).constraints = RigidbodyConstraints2D.FreezeRotation;
			Box(go, 1.2f, 0.9f, 0.55f);
			var bot = go.AddComponent<T>();
			foreach (var side in new[] { Side.Left, Side.Right })
			{
				var slot = Add<ToasterSlotButton>(side + " Slot", go.transform);
				slot.toaster = bot;
				slot.slotSide = side;
				slot.pressCurve = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(1f, 0f));
				// Each slot is wired both ways: it points at its bot, and the bot holds it as
				// leftSlot or rightSlot. The test reads both through IsPressed.
				if (side == Side.Left) bot.leftSlot = slot; else bot.rightSlot = slot;
			}
			return bot;
		}

		[Fact]
		public void TheIntruderDropsInAndStartsWigglingAndSecurityDrivesAtIt()
		{
			ToasterSecurityIA security = null;
			PixelateHooligan pixelate = null;
			var a = Rig.Start<MatchVariantHooligan>(out var v, (_, h) =>
			{
				h.guestEntrance = h.gameObject.AddComponent<Animation>();
				h.guestEntrance.clip = new AnimationClip("Guest Entrance", 3f);
				h.ceilingTrap = Go("Ceiling Trap", h.mainContainer.transform, 0f, 8f).transform;
				h.tvAlert = Go("TV Alert", h.mainContainer.transform);
				h.ceilTrapMaterial = Rig.Mat();
				h.ceilTrapColor = Color.green;
				h.darkColor = Color.blue;
				h.beacons = Go("Beacons", h.mainContainer.transform);
				h.pixelFilter = Rig.Mat();
				h.hooliganIA = Bot<ToasterRandomIA>(h, 0f, 8f, 1f);
				// startPos matches the point where the bot was built, (0, 8).
				h.hooliganIA.startPos = new Vector3(0f, 8f, 0f);
				pixelate = h.hooliganIA.gameObject.AddComponent<PixelateHooligan>();
				pixelate.meshRenderer = h.hooliganIA.gameObject.AddComponent<MeshRenderer>();
				pixelate.imageEffect = Rig.Mat();
				security = Bot<ToasterSecurityIA>(h, 8f, 2f, 0f);
				security.hooligan = h.hooliganIA.transform;
				h.securitysIA = new System.Collections.Generic.List<ToasterSecurityIA> { security };
				var entrance = Rig.Part<EnableColliderIA>(h, "Entrance", 0f, 6f);
				entrance.col2d = Box(entrance.gameObject, 2f, 1f, 0f, true);
			});
			var intruder = v.hooliganIA;
			// Before the serve, the ceiling collider is off, the camera uses the pixel filter and
			// _Pixelate is 1.
			Assert.False(a.terrain.ceilingCollider.enabled);
			Assert.Same(v.pixelFilter, ReplayMaster.camera.defaultMaterial);
			Assert.Equal(1f, pixelate.imageEffect.GetFloat("_Pixelate"));

			Assert.True(a.Serve());
			Assert.True(v.guestEntrance.isPlaying);
			Rig.Run(1f);
			// One second after the serve, the intruder still hangs at y 8; it has not dropped
			// before GoHooligan is called.
			Assert.Equal(8f, intruder.transform.position.y);
			Assert.True(pixelate.imageEffect.GetFloat("_MaxX") > pixelate.imageEffect.GetFloat("_MinX"));

			// The entrance animation's events: the intruder drops, the lights go off, security goes.
			v.GoHooligan();
			v.LightOff();
			Assert.Equal(Color.blue, RenderSettings.ambientSkyColor);
			// The intruder's isTrigger must clear within 2 s. By then it must be below y 5.5,
			// under the entrance box at y 6.
			Assert.True(Arena.RunUntil(() => !intruder.isTrigger, 2f));
			Assert.True(intruder.transform.position.y < 5.5f);
			Assert.True(Arena.RunUntil(() => intruder.leftSlot.IsPressed || intruder.rightSlot.IsPressed, 1f));

			v.GoSecurity();
			Assert.True(Arena.RunUntil(() => security.leftSlot.IsPressed || security.rightSlot.IsPressed, 1f));
			// The intruder is left of security, at x 0 against x 8, so security presses its left
			// slot.
			Assert.True(security.leftSlot.IsPressed);
			// Making the intruder static keeps it where it is put at x 12, right of security.
			// Security must then press its right slot and let go of the left.
			intruder.rb2d.bodyType = RigidbodyType2D.Static;
			intruder.transform.position = new Vector3(12f, 2f, 0f);
			Assert.True(Arena.RunUntil(() => security.rightSlot.IsPressed, 1f));
			Assert.False(security.leftSlot.IsPressed);

			Rig.Stopped(a, v);
			Assert.True(a.terrain.ceilingCollider.enabled);
			Assert.Equal(new Vector3(0f, 8f, 0f), v.ceilingTrap.position);
			Assert.Equal(Color.white, RenderSettings.ambientSkyColor);
			Assert.False(v.beacons.activeSelf || v.guestEntrance.isPlaying);
			Assert.NotSame(v.pixelFilter, ReplayMaster.camera.defaultMaterial);
			Assert.Equal(0f, pixelate.imageEffect.GetFloat("_Pixelate"));
		}
	}
}
