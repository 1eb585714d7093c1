/*
 * Records rigidbodies that start touching while this component is active and enabled, and when one
 * leaves, subtracts a rightward velocity equal to the effector speed read at the latest first
 * contact.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Treadmill : MonoBehaviour
{
	public SurfaceEffector2D surfaceEffector;

	List<Rigidbody2D> touching = new List<Rigidbody2D>();

	Vector2 speed;

	void Reset()
	{
		surfaceEffector = GetComponent<SurfaceEffector2D>();
	}

	void OnCollisionEnter2D(Collision2D other)
	{
		// Contacts that begin while disabled are never recorded, so no velocity is subtracted when
		// they end.
		if (!isActiveAndEnabled)
			return;

		if (other.rigidbody != null && !ListContains(other.rigidbody))
		{
			FirstContact(other.rigidbody);
		}
	}

	void OnCollisionExit2D(Collision2D other)
	{
		if (!isActiveAndEnabled)
			return;

		if (other.rigidbody != null && ListContains(other.rigidbody))
		{
			LastContact(other.rigidbody);
		}
	}

	void FirstContact(Rigidbody2D otherRb2d)
	{
		// speed is one field shared by all bodies, refreshed on each new contact.
		speed = Vector2.right * surfaceEffector.speed;

		touching.Add(otherRb2d);
	}

	void LastContact(Rigidbody2D otherRb2d)
	{
		// Example: effector speed 3 and a leaving velocity of (5, 0) give (2, 0).
		otherRb2d.velocity -= speed;

		touching.Remove(otherRb2d);
	}

	bool ListContains(Rigidbody2D _rb2d)
	{
		return ObjectIndexInList(_rb2d) >= 0;
	}

	int ObjectIndexInList(Rigidbody2D _rb2d)
	{
		for(int i = 0; i < touching.Count; i++)
		{
			if (touching[i] == _rb2d)
				return i;
		}

		return -1;
	}
}
