/*
 * Array helpers: index reads clamped to the array's ends, and a search for a Unity object by
 * equality.
 */
using System;
using UnityEngine;

public static class ArrayExt
{
	/// <summary>
	/// Index 7 on three items reads item 2, and -4 reads item 0; an empty array still throws,
	/// because the index becomes -1.
	/// </summary>
	public static T GetItemClamped<T>(this T[] array, int index)
	{
		if (index >= array.Length)
			index = array.Length - 1;
		else if (index < 0)
			index = 0;

		return array[index];
	}

	public static int GetIndexOf<T>(this T[] array, T item) where T : UnityEngine.Object
	{
		for (int i = 0; i < array.Length; i++)
		{
			if (item == array[i])
			{
				return i;
			}
		}
		return -1;
	}

}
