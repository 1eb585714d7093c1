// Stand-in for the Cinemachine package's vector helpers (the package is not available here): the three
// extensions the copied UnityQuaternionExtensions calls, written from how it uses them.
using UnityEngine;

namespace Cinemachine.Utility
{
	public static class UnityVectorExtensions
	{
		/// <summary>Length below which a vector counts as zero.</summary>
		const float Epsilon = 0.0001f;

		/// <summary>The vector with its component along planeNormal removed.</summary>
		public static Vector3 ProjectOntoPlane(this Vector3 vector, Vector3 planeNormal)
		{
			return vector - Vector3.Dot(vector, planeNormal.normalized) * planeNormal.normalized;
		}

		public static bool AlmostZero(this Vector3 v)
		{
			return v.sqrMagnitude < Epsilon * Epsilon;
		}

		/// <summary>Angle in degrees from `from` to `to`, signed about refNormal: rotating `from` by
		/// Quaternion.AngleAxis(result, refNormal) turns it toward `to`.</summary>
		public static float SignedAngle(this Vector3 from, Vector3 to, Vector3 refNormal)
		{
			float angle = Vector3.Angle(from, to);
			return Vector3.Dot(Vector3.Cross(from, to), refNormal) < 0 ? -angle : angle;
		}
	}
}
