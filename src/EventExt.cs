/*
 * Each extension invokes a UnityAction only when it has subscribers, so callers need no null
 * check.
 */
using UnityEngine.Events;

public static class EventExt
{
	public static void Raise(this UnityAction action)
	{
		if (action != null)
		{
			action();
		}
	}

	public static void Raise<T>(this UnityAction<T> action, T arg)
	{
		if (action != null)
		{
			action(arg);
		}
	}
}
