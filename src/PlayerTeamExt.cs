/*
 * Maps a team to its opponent, colour and side, and a side to its team.
 */
using UnityEngine;

public static class PlayerTeamExt
{
	public static PlayerTeam Opposite(this PlayerTeam team)
	{
		switch(team)
		{
		case PlayerTeam.LeftTeam: return PlayerTeam.RightTeam;
		case PlayerTeam.RightTeam: return PlayerTeam.LeftTeam;
		// Values other than the two teams map to themselves.
		default: return team;
		}
	}

	public static ToasterColor ToToasterColor(this PlayerTeam team)
	{
		switch(team)
		{
		case PlayerTeam.LeftTeam: return ToasterColor.Red;
		// The left team is red; any other value is blue.
		default: return ToasterColor.Blue;
		}
	}

	public static PlayerTeam SideToTeam(this Side side)
	{
		switch(side)
		{
		case Side.Left: return PlayerTeam.LeftTeam;
		default: return PlayerTeam.RightTeam;
		}
	}

	public static Side TeamToSide(PlayerTeam team)
	{
		switch(team)
		{
		case PlayerTeam.RightTeam: return Side.Right;
		// Only the right team maps to the right side; every other value maps to left.
		default: return Side.Left;
		}
	}
}
