using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The arena's side doors. Each instance slides its door pieces from their closed place by
/// openOffset times the opening (0 closed, 1 open); the opening is never below the minimum.
/// </summary>
public class Doors : MonoBehaviour
{
	static List<Doors> all = new List<Doors>();
	static float position = 0.3f;
	static float minimumPosition;

	public Transform[] doors = new Transform[0];
	public Vector3 openOffset = new Vector3(0f, 3f, 0f);
	Vector3[] closedPositions;

	void Awake()
	{
		all.Add(this);
		closedPositions = new Vector3[doors.Length];
		for (int i = 0; i < doors.Length; i++)
			closedPositions[i] = doors[i].localPosition;
		Apply();
	}

	void OnDestroy()
	{
		all.Remove(this);
	}

	public static void SetAllVisible(bool visible)
	{
		foreach (var d in all)
			d.gameObject.SetActive(visible);
	}

	public static void SetPositions(float opening)
	{
		position = opening;
		ApplyAll();
	}

	public static void SetMinimumPosition(float opening)
	{
		minimumPosition = opening;
		ApplyAll();
	}

	static void ApplyAll()
	{
		foreach (var d in all)
			d.Apply();
	}

	void Apply()
	{
		float opening = Mathf.Max(position, minimumPosition);
		for (int i = 0; i < doors.Length; i++)
			doors[i].localPosition = closedPositions[i] + openOffset * opening;
	}
}
