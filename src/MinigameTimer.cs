/*
 * Counts down from duration starting at Start and shows the remaining whole seconds each frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class MinigameTimer : MonoBehaviour
{
	public Text text;
	float startTime;
	public float duration;

	public float RemainingTime
	{
		get { return duration - (Time.time - startTime); }
	}

	void Start()
	{
		startTime = Time.time;
	}

	void Update()
	{
		// Floor rounds down: 12.7 shows 12, and once time runs out -0.3 shows -1.
		text.text = "" + Mathf.Floor(RemainingTime);
	}
}
