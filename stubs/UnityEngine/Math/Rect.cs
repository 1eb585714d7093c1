// Stand-in for UnityEngine's math types (Unity not available here): Rect (x, y is the minimum corner).
using System;
using System.Globalization;

namespace UnityEngine
{
	/// <summary>
	/// Its hash uses System.HashCode, seeded per process, so it varies between runs, unlike
	/// Unity's.
	/// </summary>
	public struct Rect : IEquatable<Rect>
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

		public float xMin => x;
		public float yMin => y;
		public float yMax => y + height;

		public bool Equals(Rect o) => x == o.x && y == o.y && width == o.width && height == o.height;
		public override bool Equals(object o) => o is Rect r && Equals(r);
		public override int GetHashCode() => HashCode.Combine(x, y, width, height);
		public override string ToString() =>
			string.Format(CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height);
	}
}
