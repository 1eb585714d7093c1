/*
 * Pairs two balls so that when this ball's goal event fires, the other ball hides itself with a
 * puff.
 */
using UnityEngine;

[RequireComponent(typeof(Ball))]
public class BallDuoPuffHide : MonoBehaviour {

	protected Ball ball;
	// puff hide other ball
	public BallDuoPuffHide otherBall;

	void OnEnable()
	{
		ball = GetComponent<Ball>();
		ball.OnGoal += otherBall.PuffHide;
	}

	void OnDisable()
	{
		ball.OnGoal -= otherBall.PuffHide;
	}

	public void PuffHide() {
		ball.HideWithPuff();
	}
}
