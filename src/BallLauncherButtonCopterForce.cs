/*
 * Pushes bodies sideways away from this object. A collision sets the body's velocity to the full
 * impulse, and each physics step of trigger overlap sets it to a tenth of that. Collisions with
 * objects on layer 30 are ignored.
 */
using UnityEngine;

public class BallLauncherButtonCopterForce : MonoBehaviour {

	public float impulse = 20f;

	Vector2 forceVector = Vector2.zero;

	void OnCollisionEnter2D(Collision2D other) {
		if(other.gameObject.layer == 30) {
			return;
		}
		ApplyForce(other.rigidbody, impulse, 0.75f);
		
	}

	private void OnTriggerStay2D(Collider2D other) {
		if (other.attachedRigidbody != null) {
			ApplyForce(other.attachedRigidbody, impulse * 0.1f, 0.5f);
		}
	}

	void ApplyForce(Rigidbody2D rb2d, float magnitude, float ratio) {
		forceVector = Vector2.zero;
		forceVector.x = (rb2d.position.x < transform.position.x) ? -1 : 1;
		// ratio blends the body's own direction toward straight left or right; at 0.75 a body
		// moving upward ends up mostly horizontal. The result replaces the velocity instead of
		// adding to it.
		forceVector = Vector2.Lerp(rb2d.velocity.normalized, forceVector, ratio);
		forceVector = forceVector.SetMagnitude(magnitude);
		rb2d.velocity = forceVector;
	}
}
