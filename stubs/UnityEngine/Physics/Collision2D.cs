// Stand-in for UnityEngine's Collision2D, ContactPoint2D, ContactFilter2D and RaycastHit2D (Unity
// not available here): plain data handed to OnCollision*2D messages and returned by queries.
namespace UnityEngine
{
	public class Collision2D
	{
		// The other side of the contact ("collider") and the side receiving it ("otherCollider").
		public Collider2D collider { get; internal set; }
		public Collider2D otherCollider { get; internal set; }
		public Rigidbody2D rigidbody { get; internal set; }
		public Rigidbody2D otherRigidbody { get; internal set; }
		public Vector2 relativeVelocity { get; internal set; }
		public ContactPoint2D[] contacts { get; internal set; } = new ContactPoint2D[0];

		// The other body's object if it has one, else the other collider's.
		public GameObject gameObject { get { return rigidbody != null ? rigidbody.gameObject : collider.gameObject; } }
		public Transform transform { get { return gameObject.transform; } }
	}

	public struct ContactPoint2D
	{
		public Vector2 point { get; internal set; }
		// Points from the other collider toward the one receiving the contact.
		public Vector2 normal { get; internal set; }
		public float separation { get; internal set; }
		public Collider2D collider { get; internal set; }
		public Collider2D otherCollider { get; internal set; }
	}

	public struct ContactFilter2D
	{
		public bool useTriggers;
		public bool useLayerMask;
		public LayerMask layerMask;

		public void SetLayerMask(LayerMask layerMask)
		{
			this.layerMask = layerMask;
			useLayerMask = true;
		}

		internal bool Accepts(Collider2D c)
		{
			return (useTriggers || !c.isTrigger) && (!useLayerMask || (layerMask.value & (1 << c.gameObject.layer)) != 0);
		}
	}

	public struct RaycastHit2D
	{
		public Vector2 point { get; internal set; }
		public Vector2 normal { get; internal set; }
		public float distance { get; internal set; }
		public float fraction { get; internal set; }
		public Collider2D collider { get; internal set; }
		public Rigidbody2D rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
		// The hit body's transform if it has one, else the collider's.
		public Transform transform
		{
			get
			{
				if (collider == null) return null;
				var body = rigidbody;
				return body != null ? body.transform : collider.transform;
			}
		}
	}
}
