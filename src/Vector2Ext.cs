using UnityEngine;

public static class Vector2Ext
{
	/// <summary>
	/// Unit vector at that angle, counter-clockwise from the right: 90 gives up.
	/// </summary>
	public static Vector2 DegToVector2(this float deg)
	{
		float rad = deg * Mathf.Deg2Rad;
		return new Vector2(Mathf.Cos(rad), Mathf.Sin(rad));
	}

	public static float Vector2ToDeg(Vector2 vector)
	{
		return Mathf.Atan2(vector.y, vector.x) * Mathf.Rad2Deg;
	}

	public static Vector2 SetMagnitude(this Vector2 vector, float magnitude)
	{
		return vector.normalized * magnitude;
	}

	public static Vector2 MaxMagnitude(this Vector2 vector, float maxMagnitude)
	{
		return Vector2.ClampMagnitude(vector, maxMagnitude);
	}
}
