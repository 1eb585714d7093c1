/*
 * Each frame, sets Time.timeScale to the product of every registered effector's TimeScale, or 1
 * with none registered. The static register calls go through the instance set in Awake and do
 * nothing without one. Disabling the manager restores the scale to 1.
 */
using System.Collections.Generic;
using UnityEngine;
public class TimeScaleManager : MonoBehaviour
{
	private static TimeScaleManager current;
	public List<ITimeScaleEffector> effectors = new List<ITimeScaleEffector>();
	private float timeScale;

	private void Awake()
	{
		current = this;
	}

	private void OnDestroy()
	{
		current = null;
	}

	private void OnDisable()
	{
		Time.timeScale = 1f;
	}

	public static void RegisterEffector(ITimeScaleEffector effector)
	{
		if (current == null)
		{
			return;
		}

		// Registering the same effector twice has no effect, so it is never multiplied in twice.
		if (!current.effectors.Contains(effector))
		{
			current.effectors.Add(effector);
		}
	}

	public static void UnregisterEffector(ITimeScaleEffector effector)
	{
		if (current == null)
		{
			return;
		}

		current.effectors.Remove(effector);
	}

	private void Update()
	{
		timeScale = 1f;
		for (int i = 0; i < effectors.Count; i++)
		{
			// Factors compound: effectors returning 0.5 and 0.2 give a time scale of 0.1.
			timeScale *= effectors[i].TimeScale;
		}

		Time.timeScale = timeScale;
	}
}
