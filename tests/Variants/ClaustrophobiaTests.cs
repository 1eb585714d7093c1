/*
 * Checks the claustrophobia variant. After the serve the floor, slab, halo and doors rise toward
 * the saws and the ambient light turns red. When the saws kill one team, the other team scores and
 * the floor comes back down, and stopping the variant restores the scene. Start sets the feedback
 * component's fields by name through Set and keeps the saws, halo, ceiling saws and lift in static
 * fields the tests read.
 */
using UnityEngine;
using Xunit;
using static Parts;

namespace VariantTests
{
	public class ClaustrophobiaTests : World
	{
		static DamageCollider saws;
		static Transform halo, sawLift;
		static AnimatorHideable ceilingSaws;

		static Arena Start(out MatchVariantClaustrophobia v, int players = 4)
		{
			return Rig.Start(out v, (_, c) =>
			{
				var f = c.GetComponent<ClaustrophobiaFeedbacks>();
				// A linear 0→1 curve makes the motion proportional to time, so the rise ends
				// exactly at the 2 s ascend duration.
				var line = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
				Set(f, "ascendDuration", 2f);
				Set(f, "descendDuration", 1f);
				Set(f, "curve", line);
				Set(f, "doorOpenCurve", line);
				Set(f, "ceilingAppearTime", 0.5f);
				Set(f, "deathAmbientLightColor", Color.red);
				Set(f, "ceilingSaws", ceilingSaws = Rig.Hideable(c, "Ceiling Saws"));
				Set(f, "haloBase", halo = Go("Halo", c.mainContainer.transform, 0f, -1f).transform);
				// The saws start at y 20, out of play, until a test moves them.
				saws = Rig.Part<DamageCollider>(c, "Saws", 0f, 20f);
				Box(saws.gameObject, 4f, 1f);
				Set(c, "damageCollider", saws);
				Set(c, "drawTV", Rig.Hideable(c, "Draw TV"));
				// A part that the saws drive: it rises from 0 to 1 once they show.
				var lift = Rig.Part<RangedVerticalPosition>(c, "Saw lift");
				lift.transformToMove = sawLift = lift.transform;
				lift.SetRange(0f, 1f);
				Set(f, "rangedFeedbackFromSaws", new[] { new IRangedFeedback_Obj { item = lift } });
			}, players);
		}

		[Fact]
		public void AfterTheServeTheFloorRisesToTheSawsWhichKillAndTheWinnerScores()
		{
			Color ambient = RenderSettings.ambientLight;
			var a = Start(out var v);
			var ground = a.terrain.groundVisual.transform;
			Rig.Run(1f);
			Assert.Equal(-0.5f, ground.position.y);
			Assert.False(ceilingSaws.gameObject.activeSelf);

			Assert.True(a.Serve());
			// The floor starts at −0.5 and climbs within 2 s of the serve, and the lift stays at 0
			// until the saws show. After 2.5 s more everything is at the top: ground 7.5, halo 7,
			// slab 8 and doors at 3 + 3 × 1.3.
			Assert.True(Arena.RunUntil(() => ground.position.y > 1.5f, 2f));
			Assert.Equal(0f, sawLift.localPosition.y);
			Rig.Run(2.5f);
			Assert.Equal(1f, sawLift.localPosition.y, 3);
			Assert.Equal(7.5f, ground.position.y, 3);
			Assert.Equal(7f, halo.position.y, 3);
			Assert.Equal(8f, a.terrain.classicGroundSlab.transform.position.y, 3);
			Assert.Equal(3f + 3f * 1.3f, a.doors.doors[0].localPosition.y, 3);
			Assert.True(ceilingSaws.gameObject.activeSelf && !ceilingSaws.Hidden);
			Assert.Equal(Color.red, RenderSettings.ambientLight);

			// The saws reach the right team: both die, the floor goes down, the left team scores.
			saws.transform.position = new Vector3(4.5f, 0.6f, 0f);
			Rig.Run(0.1f);
			Assert.True(a.toasters[2].toasterLife.isDead && a.toasters[3].toasterLife.isDead);
			Assert.False(a.toasters[0].toasterLife.isDead);
			Assert.True(Arena.RunUntil(() => Match.ScoreBurners == 1, 2f));
			// Once the left team has scored, the floor is back at −0.5.
			Assert.Equal(-0.5f, ground.position.y, 3);

			Rig.Stopped(a, v);
			Assert.Equal(ambient, RenderSettings.ambientLight);
			Assert.False(v.GetComponent<ClaustrophobiaFeedbacks>().enabled);
			Assert.False(ceilingSaws.gameObject.activeSelf);
		}

		[Fact]
		public void SawsHitWhatStaysOnThemEveryFifthOfASecond()
		{
			// One player with 100 life, made heavy and weightless so it stays where the saws touch
			// it. Over 1 s at one hit every 0.2 s, four to six hits allow for the timing at each
			// end.
			var a = Start(out _, 1);
			var toaster = a.toasters[0];
			toaster.toasterLife.fullLife = 100;
			Match.StartNewPoint();
			Rig.Run(0.1f);
			toaster.rb2d.mass = 1000f;
			toaster.rb2d.gravityScale = 0f;
			int hits = 0;
			saws.OnDamageDealed += () => hits++;
			// Only the toaster's body box reaches the saws' edge.
			saws.transform.position = toaster.transform.position + new Vector3(2.5f, 0.5f, 0f);
			Rig.Run(1f);
			Assert.InRange(hits, 4, 6);
		}
	}
}
