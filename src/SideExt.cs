/*
 * Picks a side at random with even odds, and gives the opposite of a side.
 */
using UnityEngine;

public static class SideExt
{
	public static Side RandomSide()
	{
		return Random.value < 0.5f ? Side.Left : Side.Right;
	}

	public static Side Opposite(this Side side)
	{
		return side == Side.Right ? Side.Left : Side.Right;
	}
}
