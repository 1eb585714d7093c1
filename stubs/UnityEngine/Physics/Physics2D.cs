// Stand-in for UnityEngine's Physics2D (Unity not available here): settings, the layer collision
// matrix and the queries the game makes, answered from the collider shapes (Physics2DWorld).
namespace UnityEngine
{
	public static class Physics2D
	{
		public const int IgnoreRaycastLayer = 1 << 2;
		public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;

		public static Vector2 gravity { get; set; } = new Vector2(0f, -9.81f);

		// Row per layer: bit n set when the layer collides with layer n. Everything collides by default.
		static readonly int[] collisionMasks = NewMasks();

		static int[] NewMasks()
		{
			var masks = new int[32];
			for (int i = 0; i < 32; i++) masks[i] = -1;
			return masks;
		}

		internal static void ResetSettings()
		{
			gravity = new Vector2(0f, -9.81f);
			for (int i = 0; i < 32; i++) collisionMasks[i] = -1;
		}

		public static int GetLayerCollisionMask(int layer) { return collisionMasks[layer]; }

		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
		{
			if (ignore)
			{
				collisionMasks[layer1] &= ~(1 << layer2);
				collisionMasks[layer2] &= ~(1 << layer1);
			}
			else
			{
				collisionMasks[layer1] |= 1 << layer2;
				collisionMasks[layer2] |= 1 << layer1;
			}
		}

		// Direction is normalized; a ray starting inside a collider hits it at distance 0.
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			var hits = Physics2DWorld.Raycast(origin, direction, distance, c => Passes(c, layerMask));
			return hits.Count > 0 ? hits[0] : default(RaycastHit2D);
		}

		// Fills results nearest first; returns how many were written.
		public static int Raycast(Vector2 origin, Vector2 direction, ContactFilter2D contactFilter, RaycastHit2D[] results, float distance = float.PositiveInfinity)
		{
			var hits = Physics2DWorld.Raycast(origin, direction, distance, contactFilter.Accepts);
			int count = System.Math.Min(hits.Count, results.Length);
			for (int i = 0; i < count; i++) results[i] = hits[i];
			return count;
		}

		public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask = DefaultRaycastLayers)
		{
			Vector2 delta = end - start;
			float length = delta.magnitude;
			return Raycast(start, length > 0f ? delta / length : Vector2.right, length, layerMask);
		}

		public static int OverlapCircleNonAlloc(Vector2 point, float radius, Collider2D[] results, int layerMask = DefaultRaycastLayers)
		{
			return Physics2DWorld.Overlap(Shape2D.Circle(point, radius), null, c => Passes(c, layerMask), results);
		}

		static bool Passes(Collider2D c, int layerMask)
		{
			return (layerMask & (1 << c.gameObject.layer)) != 0;
		}
	}
}
