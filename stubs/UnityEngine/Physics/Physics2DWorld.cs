// Stand-in for UnityEngine's 2D physics step (Unity not available here): each fixed step it
// integrates the bodies, then compares collider shapes and sends OnTrigger*2D / OnCollision*2D
// when they begin, keep or stop touching. No collision response.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	/// <summary>
	/// Contacts come only from comparing the shapes as they stand after each step, so a body that
	/// passes wholly through another within one step raises no message at all; Unity can also
	/// detect such passes continuously, which this does not.
	/// </summary>
	internal static class Physics2DWorld
	{
		// Shapes this close count as touching, as resting bodies do in Unity.
		const float ContactSkin = 0.01f;

		static bool hooked;
		static Dictionary<Pair, Touching> touching = new Dictionary<Pair, Touching>();

		struct Live
		{
			public Collider2D collider;
			public Rigidbody2D body;
			public Shape2D shape;
		}

		// Bodies are kept so an exit after a destroy still names them.
		struct Touching
		{
			public bool trigger;
			public Touch2D touch;
			public Rigidbody2D bodyA, bodyB;
		}

		// Unordered pair of colliders, compared by reference.
		readonly struct Pair : IEquatable<Pair>
		{
			public readonly Collider2D a, b;
			public Pair(Collider2D a, Collider2D b) { this.a = a; this.b = b; }
			public bool Equals(Pair o)
			{
				return (object.ReferenceEquals(a, o.a) && object.ReferenceEquals(b, o.b)) || (object.ReferenceEquals(a, o.b) && object.ReferenceEquals(b, o.a));
			}
			public override bool Equals(object obj) { return obj is Pair p && Equals(p); }
			public override int GetHashCode() { return RuntimeHelpers.GetHashCode(a) ^ RuntimeHelpers.GetHashCode(b); }
		}

		internal static void Hook()
		{
			if (hooked) return;
			hooked = true;
			StandIn.Engine.FixedStepped += Step;
			StandIn.Engine.Resetting += Reset;
		}

		static void Reset()
		{
			touching.Clear();
			Physics2D.ResetSettings();
		}

		static void Step(float dt)
		{
			foreach (var body in Object.FindObjectsOfType<Rigidbody2D>())
				if (body != null) body.Integrate(dt, Physics2D.gravity);
			foreach (var joint in Object.FindObjectsOfType<SliderJoint2D>())
				if (joint != null) joint.Constrain();
			UpdateContacts();
		}

		// Enabled colliders on active objects whose body (if any) is simulated.
		static List<Live> LiveColliders()
		{
			var list = new List<Live>();
			foreach (var c in Object.FindObjectsOfType<Collider2D>())
			{
				if (c == null || !c.isActiveAndEnabled) continue;
				var body = c.attachedRigidbody;
				if (body != null && !body.simulated) continue;
				list.Add(new Live { collider = c, body = body, shape = c.GetShape() });
			}
			return list;
		}

		static bool SameBody(Rigidbody2D a, Rigidbody2D b) { return a != null && object.ReferenceEquals(a, b); }

		// Triggers need a moving body on one side, collisions a dynamic one; the layer matrix decides.
		static bool CanTouch(Live a, Live b, bool trigger)
		{
			if (SameBody(a.body, b.body)) return false;
			bool movingA = a.body != null && a.body.bodyType != RigidbodyType2D.Static;
			bool movingB = b.body != null && b.body.bodyType != RigidbodyType2D.Static;
			bool dynamicA = a.body != null && a.body.bodyType == RigidbodyType2D.Dynamic;
			bool dynamicB = b.body != null && b.body.bodyType == RigidbodyType2D.Dynamic;
			if (trigger ? !(movingA || movingB) : !(dynamicA || dynamicB)) return false;
			return (Physics2D.GetLayerCollisionMask(a.collider.gameObject.layer) & (1 << b.collider.gameObject.layer)) != 0;
		}

		static void UpdateContacts()
		{
			var live = LiveColliders();
			var now = new Dictionary<Pair, Touching>();
			for (int i = 0; i < live.Count; i++)
				for (int j = i + 1; j < live.Count; j++)
				{
					bool trigger = live[i].collider.isTrigger || live[j].collider.isTrigger;
					if (!CanTouch(live[i], live[j], trigger)) continue;
					if (Shape2D.Overlap(live[i].shape, live[j].shape, ContactSkin, out Touch2D touch))
						now[new Pair(live[i].collider, live[j].collider)] = new Touching { trigger = trigger, touch = touch, bodyA = live[i].body, bodyB = live[j].body };
				}

			var events = new List<Action>();
			foreach (var entry in now)
			{
				Pair pair = entry.Key;
				Touching state = entry.Value;
				bool was = touching.TryGetValue(pair, out Touching before);
				if (was && before.trigger != state.trigger)
				{
					Touching old = before;
					events.Add(() => Send(pair, old, "Exit"));
					was = false;
				}
				events.Add(() => Send(pair, state, was ? "Stay" : "Enter"));
			}
			foreach (var entry in touching)
			{
				if (now.ContainsKey(entry.Key)) continue;
				Pair pair = entry.Key;
				Touching state = entry.Value;
				events.Add(() => Send(pair, state, "Exit"));
			}
			touching = now;
			foreach (var e in events) e();
		}

		static void Send(Pair pair, Touching state, string phase)
		{
			if (state.trigger)
			{
				Deliver(pair.a, "OnTrigger" + phase + "2D", pair.b);
				Deliver(pair.b, "OnTrigger" + phase + "2D", pair.a);
				return;
			}
			bool exit = phase == "Exit";
			Deliver(pair.a, "OnCollision" + phase + "2D", MakeCollision(pair.a, state.bodyA, pair.b, state.bodyB, state.touch, state.touch.normal, exit));
			Deliver(pair.b, "OnCollision" + phase + "2D", MakeCollision(pair.b, state.bodyB, pair.a, state.bodyA, state.touch, -state.touch.normal, exit));
		}

		static Collision2D MakeCollision(Collider2D self, Rigidbody2D selfBody, Collider2D other, Rigidbody2D otherBody, Touch2D touch, Vector2 normal, bool exit)
		{
			var collision = new Collision2D
			{
				collider = other,
				otherCollider = self,
				rigidbody = otherBody,
				otherRigidbody = selfBody,
				relativeVelocity = (otherBody != null ? otherBody.velocity : Vector2.zero) - (selfBody != null ? selfBody.velocity : Vector2.zero),
			};
			if (!exit)
				collision.contacts = new[] { new ContactPoint2D { point = touch.point, normal = normal, separation = touch.separation, collider = other, otherCollider = self } };
			return collision;
		}

		// To the collider's object and, when the body sits on another object, to the body's too.
		static void Deliver(Collider2D self, string message, object arg)
		{
			if (self == null) return;
			var go = self.gameObject;
			if (go.activeInHierarchy) go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
			var body = self.attachedRigidbody;
			if (body != null && body.gameObject != go && body.gameObject.activeInHierarchy)
				body.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
		}

		// Queries: hits nearest first.
		internal static List<RaycastHit2D> Raycast(Vector2 origin, Vector2 direction, float distance, Func<Collider2D, bool> accepts)
		{
			var hits = new List<RaycastHit2D>();
			if (direction.sqrMagnitude == 0f) return hits;
			Vector2 dir = direction.normalized;
			foreach (var live in LiveColliders())
			{
				if (!accepts(live.collider) || !live.shape.Ray(origin, dir, distance, out float t, out Vector2 normal)) continue;
				hits.Add(new RaycastHit2D
				{
					collider = live.collider,
					point = origin + dir * t,
					normal = normal,
					distance = t,
					fraction = float.IsInfinity(distance) || distance <= 0f ? 0f : t / distance,
				});
			}
			hits.Sort((x, y) => x.distance.CompareTo(y.distance));
			return hits;
		}

		// Colliders overlapping the shape, skipping those on the same body as self.
		internal static int Overlap(Shape2D shape, Collider2D self, Func<Collider2D, bool> accepts, Collider2D[] results)
		{
			var selfBody = self != null ? self.attachedRigidbody : null;
			int count = 0;
			foreach (var live in LiveColliders())
			{
				if (count >= results.Length) break;
				if (object.ReferenceEquals(live.collider, self) || SameBody(selfBody, live.body) || !accepts(live.collider)) continue;
				if (Shape2D.Overlap(shape, live.shape, 0f, out _)) results[count++] = live.collider;
			}
			return count;
		}

		internal static int OverlapCollider(Collider2D self, ContactFilter2D filter, Collider2D[] results)
		{
			var body = self.attachedRigidbody;
			if (!self.isActiveAndEnabled || (body != null && !body.simulated)) return 0;
			return Overlap(self.GetShape(), self, filter.Accepts, results);
		}
	}
}
