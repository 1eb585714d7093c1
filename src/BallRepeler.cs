/*
 * On a layer-12 collision, shakes the camera, fires each feedback at the first contact point and,
 * for a BouncyBall, rewrites its velocity after its next bounce exit.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

public class BallRepeler : MonoBehaviour
{
	[InterfaceType(typeof(IRangedFeedback))]
	public Component[] feedbacksAtPosition;
	[Range(0f, 1f)]
	public float force = 0.75f;

	private BouncyBall ball;
	
	private void OnCollisionEnter2D(Collision2D coll)
	{
		if (coll.gameObject.layer == 12)
		{
			ball = coll.gameObject.GetComponent<BouncyBall>();
			if (ball != null)
			{
				ball.AfterNextBounceExit += CorrectBounceForce;
			}
			CameraShake.RemoteShake(0.5f);
			foreach (Component comp in feedbacksAtPosition)
			{
				comp.transform.position = coll.contacts[0].point;
				(comp as IRangedFeedback).Feedback(1f);
			}
		}
	}

	public void CorrectBounceForce()
	{
		if (ball == null) return;
		Vector2 direction;
		Vector2 velocity = ball.rb2d.velocity;
		// Adding up tilts the bounce upward: (1,0) becomes (1,1), about (0.71,0.71) once
		// normalized.
		velocity = velocity.normalized + Vector2.up;
		direction = velocity.normalized;
		direction *= ball.megaBounceVelocityRange.Lerp(force);
		ball.rb2d.velocity = direction;
	}
}
