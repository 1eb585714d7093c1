/*
 * Defines spawn points, each a transform holding at most one toaster, and a collection of two team
 * arrays plus solo arrays. Only the team arrays are searched when fetching or freeing spawns.
 */
using UnityEngine;

[System.Serializable]
public class SpawnPoint {
	public Transform point;
	public Toaster toaster;

	/// <summary>
	/// A spawn counts as free exactly when no toaster is assigned.
	/// </summary>
	public bool isFree { get { return toaster == null; } }

	public void Assign(Toaster t)
	{
		toaster = t;
	}

	public void UnAssign()
	{
		toaster = null;
	}

	/// <summary>
	/// Clears the spot only if it holds this toaster, so FreeSpawnPoint can sweep every spawn
	/// without freeing other players' spots.
	/// </summary>
	public void UnAssign(Toaster t)
	{
		if(t == toaster)
		{
			UnAssign();
		}
	}
}

[System.Serializable]
public class SpawnPointCollection {
	[Header("Team Spawns")]
	public SpawnPoint[] leftTeam = new SpawnPoint[2];
	public SpawnPoint[] rightTeam = new SpawnPoint[2];

	[Header("Solo Spawns")]
	public SpawnPoint[] four = new SpawnPoint[4];
	public SpawnPoint[] three = new SpawnPoint[3];
	public SpawnPoint[] two = new SpawnPoint[2];

	public SpawnPoint[] GetTeamSpawnPoints(PlayerTeam team)
	{
		// Any team other than left gets the right team's spawns.
		return team == PlayerTeam.LeftTeam ? leftTeam : rightTeam;
	}

	public void FreeAllSpawnPoints()
	{
		for(int i=0; i<leftTeam.Length; i++)
		{
			leftTeam[i].toaster = null;
		}
		for(int i=0; i<rightTeam.Length; i++)
		{
			rightTeam[i].toaster = null;
		}
	}

	public void FreeSpawnPoint(Toaster toaster)
	{
		for(int i=0; i<leftTeam.Length; i++)
		{
			leftTeam[i].UnAssign(toaster);
		}
		for(int i=0; i<rightTeam.Length; i++)
		{
			rightTeam[i].UnAssign(toaster);
		}
	}
}
