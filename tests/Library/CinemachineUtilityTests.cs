using System.Reflection;
using Cinemachine.Utility;
using UnityEngine;
using Xunit;

namespace Library
{
	public class Inner { public float value; }
	public class Outer { public Inner inner = new Inner(); private int hidden = 3; static int hiddenStatic = 5; public static int HiddenStatic => hiddenStatic; public int Hidden => hidden; }

	// Cinemachine/Utility: none of these is called by the game.
	public class CinemachineUtilityTests : World
	{
		[Fact]
		public void ReflectionFindsTheFieldNamedByAnExpression()
		{
			var outer = new Outer();
			string path = ReflectionHelpers.GetFieldPath<Outer, float>(o => o.inner.value);
			Assert.Equal("inner.value", path);
			Assert.Same(outer.inner, ReflectionHelpers.GetParentObject(path, outer));
			Assert.Same(outer, ReflectionHelpers.GetParentObject("inner", outer));
		}

		[Fact]
		public void ReflectionReadsAndCopiesNonPublicFields()
		{
			var src = new Outer();
			Assert.Equal(3, typeof(Outer).AccessInternalField<int>(src, "hidden"));
			Assert.Equal(5, typeof(Outer).AccessInternalField<int>(null, "hiddenStatic"));
			// Reading the int field as long yields 0L rather than a converted 3, as asserted here.
			Assert.Equal(0L, typeof(Outer).AccessInternalField<long>(src, "hidden"));

			// Changing hidden to 9 lets the copy be told apart from a fresh Outer's 3.
			typeof(Outer).GetField("hidden", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(src, 9);
			var dst = new Outer();
			ReflectionHelpers.CopyFields(src, dst);
			Assert.Equal(9, dst.Hidden);
			// The copy is shallow: dst gets src's Inner object, not a clone.
			Assert.Same(src.inner, dst.inner);
		}

		// The centre stays put; each side moves out by delta (in by a negative delta).
		[Theory]
		[InlineData(1f, 2f, -1f, -2f, 12f, 14f)]
		[InlineData(-1f, -1f, 1f, 1f, 8f, 8f)]
		public void RectInflatedGrowsAroundItsCentre(float dx, float dy, float x, float y, float w, float h)
		{
			// In the first row, dx 1 moves x from 0 to -1 and widens 10 to 12; dy 2 gives a y of
			// -2 and a height of 14.
			Rect r = new Rect(0f, 0f, 10f, 10f).Inflated(new Vector2(dx, dy));
			Assert.Equal(new[] { x, y, w, h }, new[] { r.x, r.y, r.width, r.height });
		}

		// From looking 45 degrees up to level, a quarter turn about up: no roll comes in, the pitch and
		// the heading each go t of the way.
		[Theory]
		[InlineData(0f, 1f, 0f, 0.25f)]
		[InlineData(0f, 1f, 0f, 0.5f)]
		[InlineData(0f, 0f, 1f, 0.5f)]
		[InlineData(1f, 0f, 0f, 0.75f)]
		public void SlerpWithReferenceUpKeepsTheUpAndTurnsTheHeading(float ux, float uy, float uz, float t)
		{
			var up = new Vector3(ux, uy, uz);
			// fA is level (perpendicular to up), so fA + up looks 45 degrees up; fB is fA turned a
			// quarter turn about up.
			Vector3 fA = Vector3.Cross(up, new Vector3(1f, 1f, 1f)).normalized;
			Vector3 fB = Vector3.Cross(up, fA);
			Quaternion q = UnityQuaternionExtensions.SlerpWithReferenceUp(
				Quaternion.LookRotation(fA + up, up), Quaternion.LookRotation(fB, up), t, up);
			Vector3 forward = q * Vector3.forward;
			// A right axis perpendicular to up means no roll; at t = 1 the angle from up reaches
			// 90, which is level.
			Assert.Equal(0f, Vector3.Dot(q * Vector3.right, up), 3);
			Assert.Equal(45f + 45f * t, Vector3.Angle(forward, up), 2);
			Assert.Equal(90f * t, Vector3.Angle(fA, forward.ProjectOntoPlane(up)), 2);
			Assert.Equal(90f * (1f - t), Vector3.Angle(fB, forward.ProjectOntoPlane(up)), 2);
		}

		[Theory]
		[InlineData(0f, 0f, 0f, 2f, 0f, 0f, 0f, 1f)]
		[InlineData(1f, 1f, 1f, 1f, 0.5f, 0.5f, 0.5f, 0.5f)]
		[InlineData(0f, -3f, 4f, 0f, 0f, -0.6f, 0.8f, 0f)]
		public void NormalizedHasLengthOne(float x, float y, float z, float w, float nx, float ny, float nz, float nw)
		{
			Quaternion q = new Quaternion(x, y, z, w).Normalized();
			// In the third row the length is sqrt(9 + 16) = 5, so each part is divided by 5.
			Assert.Equal(new[] { nx, ny, nz, nw }, new[] { q.x, q.y, q.z, q.w }, new Near());
		}

		// The angles GetCameraRotationToTarget gives, applied with ApplyCameraRotation, look at the target.
		[Theory]
		[InlineData(0f, 0f, 1f, 0f, 0f)]
		[InlineData(1f, 0.5f, 0f, 0f, 0f)]
		[InlineData(-2f, -1f, -1f, 0f, 30f)]
		[InlineData(0.3f, 2f, 1f, 20f, -60f)]
		public void CameraRotationToTargetLooksAtTheTarget(float dx, float dy, float dz, float tilt, float pan)
		{
			Quaternion orient = Quaternion.Euler(tilt, pan, 0f);
			var dir = new Vector3(dx, dy, dz);
			Vector2 rot = orient.GetCameraRotationToTarget(dir, Vector3.up);
			AssertNear(dir.normalized, orient.ApplyCameraRotation(rot, Vector3.up) * Vector3.forward);
		}

		static void AssertNear(Vector3 expected, Vector3 actual)
		{
			Assert.True((expected - actual).magnitude < 0.001f, $"expected {expected}, got {actual}");
		}

		class Near : System.Collections.Generic.IEqualityComparer<float>
		{
			public bool Equals(float a, float b) => Mathf.Abs(a - b) < 0.0001f;
			/// <summary>
			/// Every float hashes alike, so hashing never separates values that Equals calls near.
			/// </summary>
			public int GetHashCode(float f) => 0;
		}
	}
}
