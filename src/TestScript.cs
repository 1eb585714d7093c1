/*
 * Saves each object's position and rotation at Start. Whenever Match raises OnNewPoint, it
 * restores them and stops each object's motion.
 */
using UnityEngine;
public class TestScript : MonoBehaviour
{
	public GameObject[] objects;
	private Vector3[] positions;
	private Quaternion[] rotations;

	private void OnEnable()
	{
		Match.OnNewPoint += ResetAll;
	}

	private void OnDisable()
	{
		Match.OnNewPoint -= ResetAll;
	}

	private void Start()
	{
		positions = new Vector3[objects.Length];
		rotations = new Quaternion[objects.Length];
		for (int i = 0; i < objects.Length; i++)
		{
			positions[i] = objects[i].transform.position;
			rotations[i] = objects[i].transform.rotation;
		}
	}

	public void ResetAll()
	{
		for (int i = 0; i < objects.Length; i++)
		{
			objects[i].transform.position = positions[i];
			objects[i].transform.rotation = rotations[i];
			// Each object must carry a Rigidbody2D. The velocities are cleared so the object does
			// not keep moving after the teleport.
			objects[i].GetComponent<Rigidbody2D>().velocity = Vector2.zero;
			objects[i].GetComponent<Rigidbody2D>().angularVelocity = 0f;
		}
	}
}
