// Stand-in for UnityEngine's Rigidbody2D and its enums (Unity not available here): a plain body
// whose velocity, gravity and forces are integrated each fixed step (Physics2DWorld); position and
// rotation are the transform's.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Each body moves on its own: nothing here separates touching bodies or trades impulses
	/// between them, so velocity changes only through gravity, forces, impulses, drag, constraints,
	/// a switch to static and direct sets, unlike Unity, whose solver also changes it on contact.
	/// </summary>
	public enum RigidbodyType2D { Dynamic = 0, Kinematic = 1, Static = 2 }

	[Flags]
	public enum RigidbodyConstraints2D
	{
		None = 0, FreezePositionX = 1, FreezePositionY = 2, FreezeRotation = 4,
		FreezePosition = FreezePositionX | FreezePositionY, FreezeAll = FreezePosition | FreezeRotation
	}

	public enum ForceMode2D { Force = 0, Impulse = 1 }

	public class Rigidbody2D : Component
	{
		RigidbodyType2D type;
		Vector2 linearVelocity;
		float angVelocity;
		Vector2 pendingForce;
		float pendingTorque;
		Vector2 moveTarget;
		bool moving;
		bool asleep;
		Vector2 localCenter;
		bool centerSet;
		float inertiaValue;
		bool inertiaSet;

		public Rigidbody2D() { Physics2DWorld.Hook(); }

		public float mass { get; set; } = 1f;
		public float gravityScale { get; set; } = 1f;
		public float drag { get; set; }
		public float angularDrag { get; set; } = 0.05f;
		public bool simulated { get; set; } = true;
		public RigidbodyConstraints2D constraints { get; set; }

		public RigidbodyType2D bodyType
		{
			get { return type; }
			set
			{
				type = value;
				if (value == RigidbodyType2D.Static) { linearVelocity = Vector2.zero; angVelocity = 0f; }
			}
		}

		public bool isKinematic
		{
			get { return type == RigidbodyType2D.Kinematic; }
			set { bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
		}

		// A static body keeps no velocity.
		public Vector2 velocity
		{
			get { return linearVelocity; }
			set { if (type == RigidbodyType2D.Static) return; linearVelocity = value; if (value.x != 0f || value.y != 0f) asleep = false; }
		}

		// Degrees per second.
		public float angularVelocity
		{
			get { return angVelocity; }
			set { if (type == RigidbodyType2D.Static) return; angVelocity = value; }
		}

		public Vector2 position
		{
			get { return transform.position; }
			set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
		}

		// Degrees about z.
		public float rotation
		{
			get { return transform.eulerAngles.z; }
			set { Vector3 e = transform.eulerAngles; transform.eulerAngles = new Vector3(e.x, e.y, value); }
		}

		// Local; unless set, the mean of the attached colliders' centres.
		public Vector2 centerOfMass
		{
			get
			{
				if (centerSet) return localCenter;
				Vector2 sum = Vector2.zero;
				int n = 0;
				foreach (var c in AttachedColliders()) { sum += c.GetShape().center; n++; }
				return n == 0 ? Vector2.zero : (Vector2)transform.InverseTransformPoint(sum / n);
			}
			set { localCenter = value; centerSet = true; }
		}

		public Vector2 worldCenterOfMass { get { return transform.TransformPoint(centerOfMass); } }

		// Unless set, from the attached colliders' shapes, the mass shared evenly between them.
		public float inertia
		{
			get
			{
				if (inertiaSet) return inertiaValue;
				var colliders = AttachedColliders();
				Vector2 center = worldCenterOfMass;
				float sum = 0f;
				foreach (var c in colliders)
				{
					var shape = c.GetShape();
					float m = mass / colliders.Count;
					sum += m * shape.SpreadSquared() + m * (shape.center - center).sqrMagnitude;
				}
				return sum > 0f ? sum : mass * 0.01f;
			}
			set { inertiaValue = value; inertiaSet = true; }
		}

		System.Collections.Generic.List<Collider2D> AttachedColliders()
		{
			var list = new System.Collections.Generic.List<Collider2D>();
			foreach (var c in GetComponentsInChildren<Collider2D>())
				if (object.ReferenceEquals(c.attachedRigidbody, this)) list.Add(c);
			return list;
		}

		// Forces only move dynamic bodies; an impulse changes the velocity at once.
		public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
		{
			if (type != RigidbodyType2D.Dynamic) return;
			if (mode == ForceMode2D.Impulse) linearVelocity += force / mass;
			else pendingForce += force;
			asleep = false;
		}

		public void AddTorque(float torque, ForceMode2D mode = ForceMode2D.Force)
		{
			if (type != RigidbodyType2D.Dynamic) return;
			if (mode == ForceMode2D.Impulse) angVelocity += torque / inertia * Mathf.Rad2Deg;
			else pendingTorque += torque;
			asleep = false;
		}

		public void AddForceAtPosition(Vector2 force, Vector2 position, ForceMode2D mode = ForceMode2D.Force)
		{
			AddForce(force, mode);
			Vector2 r = position - worldCenterOfMass;
			AddTorque(r.x * force.y - r.y * force.x, mode);
		}

		// Reached at the next fixed step.
		public void MovePosition(Vector2 position)
		{
			moveTarget = position;
			moving = true;
		}

		/// <summary>
		/// A body sleeps only when Sleep is called, whereas Unity also puts resting bodies to sleep
		/// by itself.
		/// </summary>
		public void Sleep() { asleep = true; }
		public void WakeUp() { asleep = false; }

		internal void Integrate(float dt, Vector2 gravity)
		{
			Vector2 force = pendingForce;
			float torque = pendingTorque;
			pendingForce = Vector2.zero;
			pendingTorque = 0f;
			if (!simulated || type == RigidbodyType2D.Static || (asleep && !moving))
			{
				moving = false;
				return;
			}
			if (type == RigidbodyType2D.Dynamic)
			{
				linearVelocity += (gravity * gravityScale + force / mass) * dt;
				if (torque != 0f) angVelocity += torque / inertia * Mathf.Rad2Deg * dt;
				linearVelocity *= 1f / (1f + dt * drag);
				angVelocity *= 1f / (1f + dt * angularDrag);
			}
			if ((constraints & RigidbodyConstraints2D.FreezePositionX) != 0) linearVelocity.x = 0f;
			if ((constraints & RigidbodyConstraints2D.FreezePositionY) != 0) linearVelocity.y = 0f;
			if ((constraints & RigidbodyConstraints2D.FreezeRotation) != 0) angVelocity = 0f;
			// The target replaces the position outright and the velocity is left as it was, so
			// contacts never see speed from the move, unlike Unity, which reaches the target by
			// giving the body a velocity for that step.
			if (moving)
			{
				position = moveTarget;
				moving = false;
			}
			else if (linearVelocity.x != 0f || linearVelocity.y != 0f)
				position += linearVelocity * dt;
			if (angVelocity != 0f)
				rotation += angVelocity * dt;
		}
	}
}
