/*
 * Checks number and vector helpers against hand-worked values, each test calling a helper directly
 * with chosen inputs. Each row traces one case, such as a value exactly at a margin, a range
 * endpoint or a vertical path. The random test seeds the engine generator so its counts repeat
 * from run to run. The tests share no state except that seed and the engine error list.
 */
using UnityEngine;
using Xunit;

namespace Library
{
	// The helper library's number helpers that no game job calls (or not with these arguments).
	public class MathLibraryTests : World
	{
		[Theory]
		[InlineData(0.05f, 0.1f, 0)]
		[InlineData(0.1f, 0.1f, 0)]
		[InlineData(-0.2f, 0.1f, -1)]
		[InlineData(0.2f, 0.1f, 1)]
		public void SignOrZeroCountsValuesWithinMarginAsZero(float number, float margin, int sign)
		{
			// A value whose size equals the margin counts as zero: the 0.1 row expects 0, so the
			// margin test includes its bound. Only 0.2 and -0.2, which lie past it, give a sign.
			Assert.Equal(sign, number.SignOrZero(margin));
		}

		/// <summary>
		/// Every row uses the range 0 to 1. An endpoint counts only when its own flag is set, and
		/// 0.5 is inside whatever the flags are.
		/// </summary>
		[Theory]
		[InlineData(0f, false, false, false)]
		[InlineData(1f, false, false, false)]
		[InlineData(0f, true, false, true)]
		[InlineData(1f, true, false, false)]
		[InlineData(0f, false, true, false)]
		[InlineData(1f, false, true, true)]
		[InlineData(1f, true, true, true)]
		[InlineData(0.5f, false, false, true)]
		public void IsBetweenIncludesOnlyTheEndsAskedFor(float number, bool minInclusive, bool maxInclusive, bool expected)
		{
			Assert.Equal(expected, number.IsBetween(0f, 1f, minInclusive, maxInclusive));
		}

		/// <summary>
		/// Rounding is by magnitude: -1.26 becomes -1.3. A decimal count of -1 is expected to give
		/// 2 for 1.7, a whole number rather than a multiple of ten.
		/// </summary>
		[Theory]
		[InlineData(1.23456f, 2, 1.23f)]
		[InlineData(-1.26f, 1, -1.3f)]
		[InlineData(1.7f, -1, 2f)]
		public void SetDecimalsRoundsToThatManyDecimals(float number, int decimals, float expected)
		{
			// A precision of 4 decimals absorbs float error, since a value like 1.23f has no exact
			// binary form.
			Assert.Equal(expected, number.SetDecimals(decimals), 4);
		}

		// MinMax: Lerp, InverseLerp and Clamp stay in the range, LerpUnclamped goes past it.
		[Theory]
		[InlineData(-1f, 2f, 0f, 1f, 0f, 2f)]
		[InlineData(0.5f, 3f, 3f, 3f, 0.5f, 3f)]
		[InlineData(2f, 4f, 6f, 5f, 1f, 4f)]
		public void MinMaxLerpsAndClamps(float t, float lerped, float unclamped, float value, float inverse, float clamped)
		{
			// With the range 2 to 4, row one uses t = -1. Lerp clamps to 2, while LerpUnclamped
			// gives 2 + (-1)·2 = 0. InverseLerp(1) is -0.5 before clamping to 0, and Clamp(1) is
			// 2. Row three mirrors this above the range: t = 2 gives 4 and 6, and value 5 gives 1
			// and 4.
			var range = new MinMax(2f, 4f);
			Assert.Equal(lerped, range.Lerp(t), 4);
			Assert.Equal(unclamped, range.LerpUnclamped(t), 4);
			Assert.Equal(inverse, range.InverseLerp(value), 4);
			Assert.Equal(clamped, range.Clamp(value), 4);
		}

		[Fact]
		public void RandomSignOrZeroDrawsEachOfThreeInAboutAThird()
		{
			// A fixed seed makes the 600 draws repeat. Adding 1 maps -1, 0 and 1 onto indices 0 to
			// 2. The expected count of each is 200, and 150 to 250 allows for spread.
			UnityEngine.Random.InitState(7);
			var counts = new int[3];
			for (int i = 0; i < 600; i++) counts[RandomExt.SignOrZero() + 1]++;
			Assert.All(counts, c => Assert.InRange(c, 150, 250));
		}

		// Bounce: the straight line to the target mirrored under the ground crosses it at the bounce point.
		[Theory]
		[InlineData(0f, 2f, 4f, 2f, 0f, 2f)]
		[InlineData(0f, 3f, 2f, 1f, 1f, 2f)]
		[InlineData(0f, 4f, 6f, 1f, 0f, 4.8f)]
		[InlineData(5f, 3f, 1f, 3f, 1f, 3f)]
		public void BounceGroundPointLiesOnTheGroundOnTheWayToTheMirror(float cx, float cy, float tx, float ty, float ground, float bounceX)
		{
			// Worked row three: the target (6, 1) mirrors to (6, -1). The line from (0, 4) falls 5
			// over 6 in x, so it reaches y = 0 at 4/5 of the way, x = 4.8.
			Vector2 bounce = BounceCalculation.GetBounceGroundPoint(new Vector2(cx, cy), new Vector2(tx, ty), ground);
			Assert.Equal(bounceX, bounce.x, 4);
			Assert.Equal(ground, bounce.y, 4);
			// The mirror keeps x and puts y as far below the ground as the target is above it:
			// 2·ground - ty.
			Assert.Equal(ground - (ty - ground), BounceCalculation.GetUnderGroundReflection(new Vector2(tx, ty), ground).y, 4);
		}

		[Fact]
		public void AStraightDropBouncesRightBelowIt()
		{
			// Current and target share x, so the path is vertical with no x distance. The point
			// must still come out below the start, with no error logged.
			Vector2 point = BounceCalculation.GetBounceGroundPoint(new Vector2(1f, 5f), new Vector2(1f, 2f), 0f);
			Assert.Equal(new Vector2(1f, 0f), point);
			Assert.Empty(StandIn.Engine.Errors);
		}

		// Kept speed: the body goes the target's way at its own speed; else it takes the target vector.
		[Theory]
		[InlineData(true, 5f)]
		[InlineData(false, 1f)]
		public void DeflectForceTurnsTheVelocityIntoTheTargetDirection(bool keepSpeed, float speed)
		{
			var body = new GameObject("body").AddComponent<Rigidbody2D>();
			body.velocity = new Vector2(3f, 4f);
			// DeflectForce returns a change, not a new velocity, so it is added to the old one.
			// With keepSpeed the speed of (3, 4), which is 5, is kept along (0, 1). Without it,
			// the result is the target vector (0, 1) itself.
			Vector2 after = body.velocity + Forces.DeflectForce(body, new Vector2(0f, 1f), keepSpeed);
			Assert.Equal(0f, after.x, 4);
			Assert.Equal(speed, after.y, 4);
		}
	}
}
