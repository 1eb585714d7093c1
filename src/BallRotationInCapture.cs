/*
 * Spins an object at a fixed speed around an axis perpendicular to its own movement. The movement
 * is measured from the transform's displacement rather than from a rigidbody.
 */
using UnityEngine;
public class BallRotationInCapture : MonoBehaviour
{
	public float rotationSpeed;


	Vector3 rotationDirection;
	float bounceSpeedFactor;

    Vector3 lastPos;
    Vector3 direction;

    public void ChangeRotation()
	{
		Vector3 rot = transform.rotation.eulerAngles;
		// Adds the same random offset, between -5 and 5 degrees, to all three Euler angles.
		rot += Vector3.one * Random.Range(-5f, 5f);

		transform.rotation = Quaternion.Euler(rot);
	}

	// Update is called once per frame
	void Update()
	{
		float currentSpeed = rotationSpeed;
		currentSpeed *= Time.deltaTime * 70;
		Vector3 rotationAxis = Vector3.Cross(direction.normalized, Vector3.down);
		transform.RotateAround(transform.position, rotationAxis, currentSpeed);
	}
    void FixedUpdate()
    {
        // Direction is the displacement since the previous FixedUpdate, so the axis only follows
        // physics-step movement.
        direction = transform.position - lastPos;
        lastPos = transform.position;
    }
}
