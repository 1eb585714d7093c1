/*
 * Holds the current arena: its spawn points, match options and toast pool, reachable through a
 * static Current set in the constructor. PositionToSpawnPoint places toasters, sharing a team's
 * two spawns between one or two players in team matches, and static helpers free spawn points on
 * the current map.
 */
using UnityEngine;
using System.Collections.Generic;

public class Map : MonoBehaviour {
	public static Map Current { get; private set; }
	public static Camera MainCamera;
	public static UnityEngine.Events.UnityAction DisplayEndMenu;

	[Header("Spawn Points")]
	public SpawnPointCollection spawnPoints;
	public static List<Rigidbody2D> PhysicsObjects = new List<Rigidbody2D>();

	[Header("Options")]
	public bool teamMatch = true;
	public Vector2 outerLimits = new Vector2(20f, 12f);

	[Header("Toasts")]
	public ToastPool toastPool;

	/// <summary>
	/// Current is set when the component is constructed, so the most recently constructed Map
	/// becomes Current.
	/// </summary>
	public Map() {
		Current = this;
	}

	void Awake() {
		MainCamera = Camera.main;
		if(toastPool != null)
		{
			toastPool.InitPool();
		}
	}

	public int GetTeamPlayerCount(Side side)
	{
		return GetTeamPlayerCount(PlayerTeamExt.SideToTeam(side));
	}

	public int GetTeamPlayerCount(PlayerTeam team)
	{
		SpawnPoint[] spawnPoints = this.spawnPoints.GetTeamSpawnPoints(team);
		int count = 0;
		for(int i=0; i < spawnPoints.Length; i++)
		{
			// Occupied spawns stand for players, so counting them gives the team's player count.
			if(spawnPoints[i].toaster != null)
			{
				count++;
			}
		}
		return count;
	}

	public void PositionToSpawnPoint(Toaster toaster)
	{
		if(teamMatch)
		{
			SpawnPoint[] spawns = spawnPoints.GetTeamSpawnPoints(toaster.playerConfig.team);

			// Team placement needs exactly two spawns; with any other count the toaster is left
			// unplaced.
			if(spawns.Length != 2)
				return;

			// A lone player stands at the midpoint of both spawns but holds only the first.
			if(spawns[0].isFree && spawns[1].isFree)
			{
				spawns[0].Assign(toaster);
				toaster.SetUpSpawnAndTeleport((spawns[0].point.position +spawns[1].point.position)/2);
			}
			else if(spawns[0].isFree)
			{
				spawns[0].Assign(toaster);
				toaster.SetUpSpawnAndTeleport(spawns[0].point.position);
			}
			else if(spawns[1].isFree)
			{
				spawns[1].Assign(toaster);
				// When a second player arrives, the first is moved from the midpoint to its own
				// spawn before the newcomer takes the second.
				spawns[0].toaster.SetUpSpawnAndTeleport(spawns[0].point.position);
				toaster.SetUpSpawnAndTeleport(spawns[1].point.position);
			}
		}
		else
		{
			// Free-for-all assigns the first free left spawn, then the first free right spawn,
			// without teleporting the toaster.
			for(int i = 0; i < spawnPoints.leftTeam.Length; i++)
			{
				if(spawnPoints.leftTeam[i].isFree)
				{
					spawnPoints.leftTeam[i].Assign(toaster);
					return;
				}
			}
			for(int i = 0; i < spawnPoints.rightTeam.Length; i++)
			{
				if(spawnPoints.rightTeam[i].isFree)
				{
					spawnPoints.rightTeam[i].Assign(toaster);
					return;
				}
			}
		}
	}

	public static void FreeAllSpawnPoints()
	{
		if(Current == null)
			return;

		Current.spawnPoints.FreeAllSpawnPoints();
	}

	public static void FreeSpawnPoint(Toaster toaster)
	{
		if(Current == null)
			return;

		Current.spawnPoints.FreeSpawnPoint(toaster);
	}
}
