/*
 * Damages any IDamageable entering the trigger, replaces its rigidbody velocity with an upward
 * impulse, fires feedbacks at its position and raises OnDamageDealed.
 */
using UnityEngine;
using UnityEngine.Events;

public class BurningArea : MonoBehaviour
{
	[SerializeField]
	private ParticleSystem fireParticles;
	[InterfaceType(typeof(IRangedFeedback))]
	public Component[] feedbacksAtPosition;
	public float ejectForce = 50f;
	public UnityAction OnDamageDealed;

	private void OnTriggerEnter2D(Collider2D other)
	{
		IDamageable damageable = other.gameObject.GetComponent<IDamageable>();
		if (damageable != null)
		{
			damageable.TakeDamage();
			Rigidbody2D rigidbody = other.attachedRigidbody;
			if (rigidbody != null)
			{
				Vector2 up = Vector2.up;
				// Tilts the kick 0.3 toward the current horizontal motion: moving right gives
				// (0.3,1), about (0.29,0.96) once normalized; Mathf.Sign(0) is 1, so a still body
				// goes right.
				up.x += Mathf.Sign(rigidbody.velocity.x) * 0.3f;
				up = up.normalized;
				rigidbody.velocity = Vector2.zero;
				rigidbody.AddForce(up * ejectForce, ForceMode2D.Impulse);
			}
			if (damageable is ToasterLife)
			{
				(damageable as ToasterLife).toaster.toasterBump.MarkGroundedTime();
			}
			foreach (Component comp in feedbacksAtPosition)
			{
				comp.transform.position = other.transform.position;
				(comp as IRangedFeedback).Feedback(1f);
			}
			
			OnDamageDealed.Raise();
		}
	}
} 
