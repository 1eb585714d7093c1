/*
 * Setting show in the Inspector calls Show on the ball once and then clears the flag.
 */
using UnityEngine;
using UnityEngine.Events;

public class BallShowEditorControl : MonoBehaviour {

	Ball ball;

	public bool show;

	private void Start () {
		ball = GetComponent<BouncyBall>();
	}

	private void Update () {
		if(show) {
			ball.Show();
			show = false;
		}
	}
}
