// Stand-in for the IUnified plug-in's list helper (the plug-in is not available here): the index of
// the first element matching a predicate, as IUnifiedContainers uses it.
using System;
using System.Collections.Generic;

namespace Assets.IUnified
{
	public static class ListExtensions
	{
		/// <summary>Index of the first element for which predicate is true, or -1.</summary>
		public static int FirstIndexWhere<T>(this IList<T> list, Func<T, bool> predicate)
		{
			for (int i = 0; i < list.Count; i++)
			{
				if (predicate(list[i])) return i;
			}
			return -1;
		}
	}
}
