/*
 * Collects rigidbodies in contact and, on each physics step, adds rightward velocity of force
 * times effector speed times the fixed time step.
 */
using System.Collections.Generic;
using UnityEngine;

public class TreadmillEndPart : MonoBehaviour
{
	List<Rigidbody2D> rb2ds = new List<Rigidbody2D>();
	public SurfaceEffector2D surfaceEffector;

	public float force;

	void OnCollisionEnter2D(Collision2D other)
	{
		if (other.rigidbody == null)
			return;

		// Contains keeps a body listed once even if its enter event arrives more than once.
		if (!rb2ds.Contains(other.rigidbody))
		{
			rb2ds.Add(other.rigidbody);
		}
	}

	void OnCollisionExit2D(Collision2D other)
	{
		if (other.rigidbody == null)
			return;

		if (rb2ds.Contains(other.rigidbody))
		{
			rb2ds.Remove(other.rigidbody);
		}
	}

	void FixedUpdate()
	{
		foreach (Rigidbody2D rigidbody in rb2ds)
		{
			// Example: force 2, speed 3 and a 0.02 step add 0.12 per step, which is 6 units per
			// second each second.
			rigidbody.velocity += Vector2.right * force * surfaceEffector.speed * Time.fixedDeltaTime;
		}
	}
}
