/*
 * Measures time since the last point: it records Time.time on each new point and exposes the
 * elapsed difference, refreshed every frame.
 */
using UnityEngine;

public class MatchTimer : MonoBehaviour {

	float timeShift;
	public float timer { get; private set; }

	void OnEnable()
	{
		Match.OnNewPoint += ResetTime;
	}

	void OnDisable()
	{
		Match.OnNewPoint -= ResetTime;
	}

	public void ResetTime()
	{
		timeShift = Time.time;
	}

	void Update()
	{
		timer = GetCurrentTime();
	}

	public float GetCurrentTime()
	{
		return Time.time - timeShift;
	}
}
