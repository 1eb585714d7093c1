/*
 * Asset listing subtitle items and finding the one whose time range contains a given playback
 * time.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "SubtitleFile", menuName = "Scriptable Assets/Subtitles")]
public class SubtitleFile : ScriptableObject
{
	public List<SubtitleItem> items;

	public SubtitleItem GetItem(float time)
	{
		foreach (SubtitleItem item in items)
		{
			// Items are expected in start-time order. The search stops with null at the first item
			// that starts after `time`.
			if (item.duration.min > time)
			{
				return null;
			}

			if (MathExt.IsBetween(time, item.duration))
			{
				return item;
			}
		}

		return null;
	}
}
