/*
 * Spins the ball mesh around an axis perpendicular to its velocity, faster at higher speed. Each
 * bounce exit adds a small random tilt to the mesh orientation.
 */
using UnityEngine;
public class BallRotation : MonoBehaviour
{
	public BouncyBall ball;
	public Rigidbody2D ballRigidbody;
	public MinMax rotationSpeed;

	Vector3 rotationDirection;
	float bounceSpeedFactor;
	void OnEnable()
	{
		ball.OnBounceExit += ChangeRotation;

		ChangeRotation();
	}
	void OnDisable()
	{
		ball.OnBounceExit -= ChangeRotation;
	}

	void ChangeRotation()
	{
		Vector3 rot = transform.rotation.eulerAngles;
		// The same random offset, between -5 and 5 degrees, is added to all three Euler angles.
		rot += Vector3.one * Random.Range(-5f, 5f);

		transform.rotation = Quaternion.Euler(rot);
	}

	// Update is called once per frame
	void Update()
	{
		float currentSpeed = rotationSpeed.Lerp(ballRigidbody.velocity.magnitude / ball.maxVelocityMagnitude);
		currentSpeed *= Time.deltaTime * 70;
		Vector3 rotationAxis = Vector3.Cross(ballRigidbody.velocity.normalized, Vector3.down);
		// The factor runs from 0.2 for a head-on rebound (dot -1) to 1 when the ball keeps its
		// direction (dot 1).
		transform.RotateAround(transform.position, rotationAxis, currentSpeed * (ball.BounceDotProduct * 0.4f + 0.6f));
	}
}
