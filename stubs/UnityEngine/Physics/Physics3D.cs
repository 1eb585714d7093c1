// Stand-in for UnityEngine's 3D physics (Unity not available here): components that only hold
// the values the game sets; nothing is simulated in 3D.
namespace UnityEngine
{
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

	public class Rigidbody : Component
	{
		public bool isKinematic { get; set; }
		public bool useGravity { get; set; } = true;
		public Vector3 velocity { get; set; }

		// Only an impulse (unit mass) changes the held velocity; nothing moves the body.
		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			if (mode == ForceMode.Impulse) velocity += force;
		}
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class SphereCollider : Collider { }

	public class Cloth : Component { }
}
