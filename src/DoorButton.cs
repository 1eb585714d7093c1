using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A button beside a door; variants without doors hide them.
/// </summary>
public class DoorButton : MonoBehaviour
{
	static List<DoorButton> all = new List<DoorButton>();

	void Awake()
	{
		all.Add(this);
	}

	void OnDestroy()
	{
		all.Remove(this);
	}

	/// <summary>
	/// The buttons have no show or hide animation here, so instant or not they switch at once.
	/// </summary>
	public static void SetAllVisible(bool visible, bool instant)
	{
		foreach (var b in all)
			b.gameObject.SetActive(visible);
	}
}
