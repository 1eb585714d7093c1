/*
 * Resets the object's world rotation to identity after each frame's updates.
 */
using UnityEngine;

public class FixRotation : MonoBehaviour {

	void LateUpdate()
	{
		transform.rotation = Quaternion.identity;
	}
}
