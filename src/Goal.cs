/*
 * Raises Match.Goal once for goalOppositeTeam, then blocks further scoring until
 * Reseter.ResetStates calls AllowScore.
 */
using UnityEngine;
using UnityEngine.Events;
public class Goal : MonoBehaviour
{
    private bool canScore = true;
    public PlayerTeam goalOppositeTeam;

	private void Awake()
	{
		Reseter.ResetStates += AllowScore;
	}

	private void OnDestroy()
	{
		Reseter.ResetStates -= AllowScore;
    }

    public void Score()
    {
        // Calls are ignored while the component is disabled or Match.GoalsActive is false.
        if (!canScore || !enabled || !Match.GoalsActive) return;

        Match.Goal.Raise(goalOppositeTeam);
        canScore = false;
    }
    public void AllowScore()
    {
        canScore = true;
    }

}
