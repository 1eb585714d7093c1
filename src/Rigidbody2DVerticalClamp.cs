using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Keeps a body's world height within range; OnReachMax is raised each time it gets to the top.
/// Frozen, the body stops and is no longer moved by physics.
/// </summary>
public class Rigidbody2DVerticalClamp : MonoBehaviour
{
	public Rigidbody2D rb2d;
	public MinMax range;
	public UnityAction OnReachMax;

	RigidbodyType2D defaultBodyType;
	bool frozen;
	bool atMax;

	void Awake()
	{
		if (rb2d == null)
			rb2d = GetComponent<Rigidbody2D>();
		defaultBodyType = rb2d.bodyType;
	}

	public void FreezePosition(bool freeze)
	{
		frozen = freeze;
		rb2d.velocity = Vector2.zero;
		rb2d.bodyType = freeze ? RigidbodyType2D.Kinematic : defaultBodyType;
	}

	void FixedUpdate()
	{
		if (frozen)
			return;

		Vector2 position = rb2d.position;
		bool reachedMax = position.y >= range.max;
		if (position.y < range.min || position.y > range.max)
		{
			position.y = range.Clamp(position.y);
			rb2d.position = position;
			rb2d.velocity = new Vector2(rb2d.velocity.x, 0f);
		}

		if (reachedMax && !atMax)
			OnReachMax.Raise();
		atMax = reachedMax;
	}
}
