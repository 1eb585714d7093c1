using UnityEngine;

public static class Rigidbody2DExt
{
	/// <summary>
	/// The upward speed that gravity brings to rest at that height: above the body, or at that
	/// world height when useWorldPosition is set. 0 when the height is already reached.
	/// </summary>
	public static float GetVerticalForceToReachHeight(this Rigidbody2D rb2d, float height, bool useWorldPosition)
	{
		if (useWorldPosition)
			height -= rb2d.position.y;
		if (height <= 0f)
			return 0f;

		float gravity = Mathf.Abs(Physics2D.gravity.y * rb2d.gravityScale);
		return Mathf.Sqrt(2f * gravity * height);
	}

	public static void SetVelocity(this Rigidbody2D rb2d, Vector2 velocity)
	{
		rb2d.velocity = velocity;
	}

	public static void ClampVelocityMagnitude(this Rigidbody2D rb2d, float min, float max)
	{
		Vector2 velocity = rb2d.velocity;
		if (velocity == Vector2.zero)
			return;

		rb2d.velocity = velocity.normalized * Mathf.Clamp(velocity.magnitude, min, max);
	}

	/// <summary>
	/// Turns the velocity toward the point, keeping its speed: strength 0 keeps the direction, 1
	/// aims straight at the point. Returns the new direction.
	/// </summary>
	public static Vector2 DeflectTowardPoint(this Rigidbody2D rb2d, Vector2 point, float strength)
	{
		Vector2 velocity = rb2d.velocity;
		Vector2 toPoint = (point - rb2d.position).normalized;
		Vector2 direction = Vector2.Lerp(velocity.normalized, toPoint, strength).normalized;

		rb2d.velocity = direction * velocity.magnitude;
		return direction;
	}
}
