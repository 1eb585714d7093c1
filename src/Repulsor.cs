/*
 * Pushes bodies that stay inside the trigger along direction, with a force derived from the
 * toaster's speed on entry, and disables the toaster's slots from entry until exit.
 */
using UnityEngine;

public class Repulsor : MonoBehaviour
{
	public Vector2 direction;
	public float forceMultiplicator;
	public float forceTorqueDivisor;

	float force;

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject.layer == LayerMask.NameToLayer("Toaster"))
		{
			Toaster toaster = other.GetComponent<Toaster>();
			toaster.leftSlot.enabled = false;
			toaster.rightSlot.enabled = false;

			// The axis comes from this GameObject's name: "Up" or "Down" uses vertical speed,
			// "Right" or "Left" horizontal; any other name keeps the previous force. Example:
			// velocity.y -6 with forceMultiplicator 2 gives 12.
			if (name.Contains("Up") || name.Contains("Down"))
			{
				force = Mathf.Abs(toaster.rb2d.velocity.y) * forceMultiplicator;
			}
			else if (name.Contains("Right") || name.Contains("Left"))
			{
				force = Mathf.Abs(toaster.rb2d.velocity.x) * forceMultiplicator;
			}
		}
	}

	void OnTriggerStay2D(Collider2D other)
	{
		// force is one field shared by every occupant and comes from the latest toaster entry;
		// with force 12 and forceTorqueDivisor 4 the torque is 3.
		other.attachedRigidbody.AddForce(direction * force, ForceMode2D.Force);
		other.attachedRigidbody.AddTorque(force / forceTorqueDivisor, ForceMode2D.Force);
	}

	void OnTriggerExit2D(Collider2D other)
	{
		if (other.gameObject.layer == LayerMask.NameToLayer("Toaster"))
		{
			Toaster toaster = other.GetComponent<Toaster>();
			toaster.leftSlot.enabled = true;
			toaster.rightSlot.enabled = true;
		}
	}
}
