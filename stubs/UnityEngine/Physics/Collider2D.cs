// Stand-in for UnityEngine's Collider2D, BoxCollider2D and CircleCollider2D (Unity not available
// here): each gives its world shape (from the transform, offset and lossyScale) to the stand-in's
// contact and query code in Physics2DWorld.
namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		public Collider2D() { Physics2DWorld.Hook(); }

		public Vector2 offset { get; set; }
		public bool isTrigger { get; set; }

		// The body on this object or the nearest parent.
		public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }

		// Colliders that overlap this one and pass the filter, except those on the same body.
		public int OverlapCollider(ContactFilter2D contactFilter, Collider2D[] results)
		{
			return Physics2DWorld.OverlapCollider(this, contactFilter, results);
		}

		// A plain Collider2D (no shape of its own) is a point.
		internal virtual Shape2D GetShape()
		{
			return Shape2D.Circle(transform.TransformPoint(offset), 0f);
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = new Vector2(1f, 1f);

		internal override Shape2D GetShape()
		{
			Vector2 o = offset, h = size * 0.5f;
			return Shape2D.Polygon(new Vector2[]
			{
				transform.TransformPoint(new Vector3(o.x - h.x, o.y - h.y, 0f)),
				transform.TransformPoint(new Vector3(o.x + h.x, o.y - h.y, 0f)),
				transform.TransformPoint(new Vector3(o.x + h.x, o.y + h.y, 0f)),
				transform.TransformPoint(new Vector3(o.x - h.x, o.y + h.y, 0f)),
			});
		}
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius { get; set; } = 0.5f;

		internal override Shape2D GetShape()
		{
			Vector3 s = transform.lossyScale;
			return Shape2D.Circle(transform.TransformPoint(offset), radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y)));
		}
	}
}
