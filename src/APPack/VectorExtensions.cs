/*
 * Mirrors a 2D vector across the vertical axis, so (3, 2) becomes (-3, 2).
 */
using UnityEngine;

namespace APPack
{
	public static class VectorExtensions
	{
		public static Vector2 InvertX(this Vector2 vector)
		{
			return new Vector2(-vector.x, vector.y);
		}
	}
}
