/*
 * Each frame copies the target's position plus offset onto this object, on all axes at once or
 * only on the axes flagged in dimensions; unflagged axes keep their current values.
 */
using UnityEngine;

public class FollowPosition : MonoBehaviour {

	public Transform target;

	public Vector3 offset;
	public Bool3 dimensions;

	void Update()
	{
		if(dimensions.AllChecked)
		{
			transform.position = target.position + offset;
		}
		else
		{
			Vector3 newPos = transform.position;
			if(dimensions.x) newPos.x = target.position.x + offset.x;
			if(dimensions.y) newPos.y = target.position.y + offset.y;
			if(dimensions.z) newPos.z = target.position.z + offset.z;
			transform.position = newPos;
		}
	}
}
