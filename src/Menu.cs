/*
 * Keeps a static list of enabled menus sorted by ascending priority, so Current is the last entry.
 * Enabling a menu inserts it and disabling removes it, and both raise OnMenuChange.
 * MenuInputModule compares its menu with Current to decide whether input is accepted, and it fills
 * inputModule in its own Start.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class Menu : MonoBehaviour
{
	protected static List<Menu> activeMenus;
	public static UnityAction OnMenuChange;
	public int priority;
	[HideInNormalInspector]
	public MenuInputModule inputModule;

	public static bool exists
	{
		get
		{
			return Current != null;
		}
	}

	public static Menu Current
	{
		get
		{
			if (activeMenus == null)
				return null;
			if (activeMenus.Count == 0)
				return null;
			return activeMenus[activeMenus.Count - 1];
		}
	}

	protected virtual void Start()
	{
		InitButtons();
	}

	protected virtual void InitButtons()
	{ }

	protected virtual void OnEnable()
	{
		if (activeMenus == null)
		{
			activeMenus = new List<Menu>();
		}

		// The Contains checks make repeated enables or disables no-ops, so no duplicates are added
		// and no change is raised twice.
		if (activeMenus.Contains(this))
		{
			return;
		}

		AddMenuWithPriority(this);
		OnMenuChange.Raise();
	}

	protected virtual void OnDisable()
	{
		if (activeMenus == null)
		{
			activeMenus = new List<Menu>();
		}

		if (!activeMenus.Contains(this))
		{
			return;
		}

		activeMenus.Remove(this);
		OnMenuChange.Raise();
	}

	private void AddMenuWithPriority(Menu menu)
	{
		if (activeMenus.Count == 0)
		{
			activeMenus.Add(menu);
			return;
		}

		// Scans from the top and inserts after the first menu with equal or lower priority. A new
		// menu therefore becomes current among equals. Adding priority 1 to [0, 2] gives [0, 1,
		// 2].
		for (int i = activeMenus.Count - 1; i >= 0; i--)
		{
			if (activeMenus[i].priority <= priority)
			{
				activeMenus.Insert(i + 1, menu);
				return;
			}
		}

		activeMenus.Insert(0, menu);
	}
}
