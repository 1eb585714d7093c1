/*
 * Lets a MinMax clamp a 2D body's speed by passing its bounds to the float overload.
 */
using UnityEngine;

namespace RenroVexFramework.Physics
{
	public static class Rigidbody2DExtensions
	{
		public static void ClampVelocityMagnitude(this Rigidbody2D rb2d, MinMax range)
		{
			rb2d.ClampVelocityMagnitude(range.min, range.max);
		}
	}
}
