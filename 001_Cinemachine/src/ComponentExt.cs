using UnityEngine;

public static class ComponentExt
{
	public static T GetAs<T>(this Component component) where T : class
	{
		return component as T;
	}
}
