using System.Collections;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Records each point and plays it back after a goal or a draw; the end of the playback hands the
/// match on (Match.AfterReplay checks the scores and starts the next point). Frames are not kept:
/// the playback lasts replayDuration, or until a player presses SkipReplay.
/// </summary>
public class ReplayMaster : MonoBehaviour
{
	static ReplayMaster current;
	static ReplayMode mode = ReplayMode.Idle;
	static float replayEndTime;

	public static UnityAction OnReplayStart;
	public static UnityAction OnReplayEnd;

	public static bool Replaying => mode == ReplayMode.Replaying;
	public static ReplayCamera camera => current.replayCamera;

	public ReplayCamera replayCamera;
	[Tooltip("Seconds between a goal and its replay.")]
	public float goalReplayDelay = 1f;
	public float replayDuration = 4f;

	void Awake()
	{
		current = this;
		mode = ReplayMode.Idle;
	}

	void OnEnable()
	{
		Match.Goal += OnGoal;
		Match.OnNewPoint += StartSave;
	}

	void OnDisable()
	{
		Match.Goal -= OnGoal;
		Match.OnNewPoint -= StartSave;
	}

	public static void StartSave()
	{
		mode = ReplayMode.Saving;
	}

	public static void StopSave()
	{
		if (mode == ReplayMode.Saving)
			mode = ReplayMode.Idle;
	}

	public static void StartReplay()
	{
		mode = ReplayMode.Replaying;
		replayEndTime = Time.time + current.replayDuration;
		OnReplayStart.Raise();
	}

	void OnGoal(PlayerTeam team)
	{
		StopSave();
		StartCoroutine(ReplayAfterDelay());
	}

	IEnumerator ReplayAfterDelay()
	{
		yield return new WaitForSeconds(goalReplayDelay);
		StartReplay();
	}

	void Update()
	{
		if (Replaying && (Time.time >= replayEndTime || SkipPressed()))
			EndReplay();
	}

	bool SkipPressed()
	{
		for (int i = 0; i < Rewired.ReInput.players.playerCount; i++)
		{
			if (Rewired.ReInput.players.GetPlayer(i).GetButtonDown(MyInputs.SkipReplay))
				return true;
		}
		return false;
	}

	void EndReplay()
	{
		mode = ReplayMode.Idle;
		OnReplayEnd.Raise();
		Match.AfterReplay.Raise();
	}
}
