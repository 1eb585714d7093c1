/*
 * Tests the portal variant with two sets, each made of a floor portal and a ceiling twin at the
 * mirrored x. After the serve, one set shows its countdown and opens, and the ground and ceiling
 * colliders go off. A ball dropped into the floor portal comes out under the twin, still falling.
 * Once the ball is away, the open set closes and the other opens. Open is polled on each step
 * because it also resets the scale of each active portal.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;
using static Parts;

namespace VariantTests
{
	public class PortalTests : World
	{
		// A floor portal (facing up) and its ceiling twin (facing down), closed until the hint's countdown.
		static Portal Portal(Transform set, float x, float y, bool down)
		{
			var go = Go("Portal", set, x, y);
			// Each portal starts inactive, and its Active flag must go true before it counts as
			// open.
			go.SetActive(false);
			var p = go.AddComponent<Portal>();
			Box(go, 2f, 1f, 0f, true);
			p.teleporter = go.AddComponent<TeleportOnTrigger>();
			p.teleporter.facingDown = down;
			p.teleporter.puffParticles = go.AddComponent<ParticleSystem>();
			p.teleporter.portalBounce = go.AddComponent<PortalBounce>();
			p.teleporter.portalBounce.portal = Rig.Mat();
			p.teleporter.portalBounce.curve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
			p.animator = Rig.Animator(go, "OUT");
			p.audioSource = go.AddComponent<AudioSource>();
			p.blocker = Box(Go("Blocker", go.transform), 2f, 0.2f);
			// The hint is placed under the set at the portal's spot, not under the portal, so the
			// portal's inactive state does not cover it.
			p.hint = Add<PortalHint>("Hint", set, x, y);
			p.hint.animator = Rig.Animator(p.hint.gameObject, "Countdown");
			return Silent(p);
		}

		static PortalSet Set(MatchVariantPortal v, float floorX)
		{
			var set = Rig.Part<PortalSet>(v, "Set");
			// The floor portal is at (floorX, 0) facing up, and its twin at (-floorX, 7) facing
			// down. For floorX -4, the floor portal is at x -4 and the twin at x 4.
			set.portals = new[] { Portal(set.transform, floorX, 0f, false), Portal(set.transform, -floorX, 7f, true) };
			// The twins are linked both ways, so either one leads to the other.
			set.portals[0].teleporter.twin = set.portals[1].teleporter;
			set.portals[1].teleporter.twin = set.portals[0].teleporter;
			return set;
		}

		static bool Open(PortalSet set)
		{
			// The "IN" clip scales the portal up from the zero its Awake gives it.
			foreach (var p in set.portals.Where(p => p.Active))
				p.transform.localScale = Vector3.one;
			return set.portals.All(p => p.Active && p.gameObject.activeSelf);
		}

		[Fact]
		public void SetsSwapOnTheirTimerAndABodyEnteringOneComesOutOfItsTwin()
		{
			var a = Rig.Start<MatchVariantPortal>(out var v, (_, x) =>
			{
				x.portalSets = new[] { Set(x, -4f), Set(x, 4f) };
				x.swapDuration = 3f;
			}, 1, 7);
			Assert.True(a.terrain.groundCollider.enabled);
			Assert.True(a.Serve());
			// Exactly one set must be active with its floor portal's hint in Countdown after the
			// serve.
			var first = v.portalSets.Single(s => s.gameObject.activeSelf && s.portals[0].hint.animator.GetCurrentAnimatorStateInfo(0).IsName("Countdown"));
			var other = v.portalSets.Single(s => s != first);
			Assert.True(Arena.RunUntil(() => Open(first), 1.5f));
			Assert.False(a.terrain.groundCollider.enabled || a.terrain.ceilingCollider.enabled);

			// The ball falls into the floor portal and comes out under its ceiling twin, still falling.
			var floor = first.portals[0].transform.position;
			// The ball enters 0.3 to the right of the floor portal's centre, so it is expected 0.3
			// to the right of the twin's centre.
			a.ball.rb2d.position = new Vector2(floor.x + 0.3f, 1.5f);
			a.ball.rb2d.velocity = Vector2.down * 4f;
			Assert.True(Arena.RunUntil(() => a.ball.transform.position.y > 3f, 1f));
			Vector3 twin = first.portals[1].transform.position;
			Assert.Equal(twin.x + 0.3f, a.ball.transform.position.x, 3);
			// The ball must come out between 1 and 0.15 below the twin.
			Assert.InRange(a.ball.transform.position.y, twin.y - 1f, twin.y - 0.15f);
			Assert.True(a.ball.rb2d.velocity.y < 0f);

			// Once nothing is inside, the set closes and the other one opens 2 s later.
			a.ball.rb2d.gravityScale = 0f;
			a.ball.rb2d.position = new Vector2(0f, 4f);
			a.ball.rb2d.velocity = Vector2.zero;
			Assert.True(Arena.RunUntil(() => Open(other), 6f));
			Assert.False(first.gameObject.activeSelf);
			Assert.False(a.terrain.groundCollider.enabled);

			Rig.Stopped(a, v);
			Assert.All(v.portalSets.SelectMany(s => s.portals), p => Assert.False(p.Active || p.gameObject.activeSelf));
		}
	}
}
