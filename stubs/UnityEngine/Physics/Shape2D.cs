// Stand-in for UnityEngine's 2D physics geometry (Unity not available here): a world-space circle or
// convex polygon, with the overlap, contact and ray tests the stand-in's Physics2D uses.
using System.Collections.Generic;

namespace UnityEngine
{
	// Where two shapes touch: normal points from b toward a; separation < 0 when they overlap.
	internal struct Touch2D
	{
		public Vector2 point;
		public Vector2 normal;
		public float separation;
	}

	internal struct Shape2D
	{
		public bool circle;
		public Vector2 center;
		public float radius;
		public Vector2[] points;
		public Vector2[] normals;

		public static Shape2D Circle(Vector2 center, float radius)
		{
			return new Shape2D { circle = true, center = center, radius = radius };
		}

		public static Shape2D Polygon(Vector2[] points)
		{
			Vector2 c = Vector2.zero;
			foreach (var p in points) c += p;
			c /= points.Length;
			var normals = new Vector2[points.Length];
			for (int i = 0; i < points.Length; i++)
			{
				Vector2 e = points[(i + 1) % points.Length] - points[i];
				Vector2 n = new Vector2(e.y, -e.x);
				if (n.sqrMagnitude > 1e-12f) n = n.normalized;
				if (Vector2.Dot(n, points[i] - c) < 0f) n = -n;
				normals[i] = n;
			}
			return new Shape2D { center = c, points = points, normals = normals };
		}

		// Mean squared distance of the area from the centre (inertia per unit mass).
		public float SpreadSquared()
		{
			if (circle) return radius * radius * 0.5f;
			// A polygon's spread is taken from its first three corners as if it were a rectangle.
			// Other polygons are not worked out from their real shape, as Unity does when it
			// derives a body's inertia from its colliders.
			float w = (points[1] - points[0]).magnitude, h = (points[2] - points[1]).magnitude;
			return (w * w + h * h) / 12f;
		}

		bool Contains(Vector2 p)
		{
			if (circle) return (p - center).sqrMagnitude <= radius * radius;
			for (int i = 0; i < points.Length; i++)
				if (Vector2.Dot(p - points[i], normals[i]) > 0f) return false;
			return true;
		}

		public static bool Overlap(Shape2D a, Shape2D b, float skin, out Touch2D touch)
		{
			if (a.circle && b.circle) return CircleCircle(a, b, skin, out touch);
			if (b.circle) return PolygonCircle(a, b, skin, out touch);
			if (a.circle)
			{
				bool hit = PolygonCircle(b, a, skin, out touch);
				touch.normal = -touch.normal;
				return hit;
			}
			return PolygonPolygon(a, b, skin, out touch);
		}

		static bool CircleCircle(Shape2D a, Shape2D b, float skin, out Touch2D touch)
		{
			Vector2 d = a.center - b.center;
			float dist = d.magnitude;
			Vector2 n = dist > 1e-6f ? d / dist : Vector2.up;
			touch = new Touch2D
			{
				normal = n,
				separation = dist - a.radius - b.radius,
				point = (a.center - n * a.radius + b.center + n * b.radius) * 0.5f,
			};
			return touch.separation <= skin;
		}

		// Normal from the circle b toward the polygon a.
		static bool PolygonCircle(Shape2D a, Shape2D b, float skin, out Touch2D touch)
		{
			bool inside = a.Contains(b.center);
			Vector2 closest = b.center, edgeNormal = Vector2.up;
			float best = float.MaxValue;
			for (int i = 0; i < a.points.Length; i++)
			{
				Vector2 p = ClosestOnSegment(a.points[i], a.points[(i + 1) % a.points.Length], b.center);
				float d = (p - b.center).sqrMagnitude;
				if (d < best) { best = d; closest = p; edgeNormal = a.normals[i]; }
			}
			float dist = Mathf.Sqrt(best);
			// Direction from the polygon out toward the circle.
			Vector2 outward = !inside && dist > 1e-6f ? (b.center - closest) / dist : edgeNormal;
			touch = new Touch2D
			{
				normal = -outward,
				separation = (inside ? -dist : dist) - b.radius,
				point = (closest + b.center - outward * b.radius) * 0.5f,
			};
			return touch.separation <= skin;
		}

		static bool PolygonPolygon(Shape2D a, Shape2D b, float skin, out Touch2D touch)
		{
			touch = default(Touch2D);
			float minOverlap = float.MaxValue;
			Vector2 axis = Vector2.up;
			for (int s = 0; s < 2; s++)
			{
				foreach (var n in (s == 0 ? a : b).normals)
				{
					if (n.sqrMagnitude < 0.5f) continue;
					Project(a, n, out float minA, out float maxA);
					Project(b, n, out float minB, out float maxB);
					float overlap = Mathf.Min(maxA, maxB) - Mathf.Max(minA, minB);
					if (overlap < -skin) return false;
					if (overlap < minOverlap) { minOverlap = overlap; axis = n; }
				}
			}
			if (Vector2.Dot(a.center - b.center, axis) < 0f) axis = -axis;
			touch.normal = axis;
			touch.separation = -minOverlap;
			touch.point = OverlapCenter(a, b, axis);
			return true;
		}

		// Mean of the corners inside the other shape and of the edge crossings; for shapes that only
		// touch, the middle of a's face toward b.
		static Vector2 OverlapCenter(Shape2D a, Shape2D b, Vector2 axis)
		{
			Vector2 sum = Vector2.zero;
			int n = 0;
			foreach (var p in a.points) if (b.Contains(p)) { sum += p; n++; }
			foreach (var p in b.points) if (a.Contains(p)) { sum += p; n++; }
			for (int i = 0; i < a.points.Length; i++)
				for (int j = 0; j < b.points.Length; j++)
					if (SegmentCross(a.points[i], a.points[(i + 1) % a.points.Length], b.points[j], b.points[(j + 1) % b.points.Length], out Vector2 x))
					{ sum += x; n++; }
			if (n > 0) return sum / n;
			Project(a, axis, out float minA, out float maxA);
			foreach (var p in a.points) if (Vector2.Dot(p, axis) <= minA + 1e-3f) { sum += p; n++; }
			return sum / n;
		}

		static void Project(Shape2D s, Vector2 axis, out float min, out float max)
		{
			min = float.MaxValue;
			max = float.MinValue;
			foreach (var p in s.points)
			{
				float d = Vector2.Dot(p, axis);
				if (d < min) min = d;
				if (d > max) max = d;
			}
		}

		static Vector2 ClosestOnSegment(Vector2 a, Vector2 b, Vector2 p)
		{
			Vector2 ab = b - a;
			float len = ab.sqrMagnitude;
			float t = len > 0f ? Mathf.Clamp01(Vector2.Dot(p - a, ab) / len) : 0f;
			return a + ab * t;
		}

		static bool SegmentCross(Vector2 p, Vector2 p2, Vector2 q, Vector2 q2, out Vector2 x)
		{
			Vector2 r = p2 - p, s = q2 - q;
			float denom = r.x * s.y - r.y * s.x;
			x = Vector2.zero;
			if (Mathf.Abs(denom) < 1e-9f) return false;
			Vector2 qp = q - p;
			float t = (qp.x * s.y - qp.y * s.x) / denom;
			float u = (qp.x * r.y - qp.y * r.x) / denom;
			if (t < 0f || t > 1f || u < 0f || u > 1f) return false;
			x = p + r * t;
			return true;
		}

		// Ray with a normalized direction; a start inside the shape hits at 0 with the normal
		// against the ray.
		public bool Ray(Vector2 origin, Vector2 dir, float maxDistance, out float t, out Vector2 normal)
		{
			t = 0f;
			normal = -dir;
			if (circle)
			{
				Vector2 m = origin - center;
				float c = Vector2.Dot(m, m) - radius * radius;
				if (c <= 0f) return true;
				float b = Vector2.Dot(m, dir), disc = b * b - c;
				if (b > 0f || disc < 0f) return false;
				t = -b - Mathf.Sqrt(disc);
				if (t > maxDistance) return false;
				normal = (origin + dir * t - center).normalized;
				return true;
			}
			float enter = 0f, exit = maxDistance;
			for (int i = 0; i < points.Length; i++)
			{
				float num = Vector2.Dot(normals[i], points[i] - origin), den = Vector2.Dot(normals[i], dir);
				if (den == 0f)
				{
					if (num < 0f) return false;
					continue;
				}
				float ti = num / den;
				if (den < 0f) { if (ti > enter) { enter = ti; normal = normals[i]; } }
				else if (ti < exit) exit = ti;
				if (enter > exit) return false;
			}
			t = enter;
			return true;
		}
	}
}
