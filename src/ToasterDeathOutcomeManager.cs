/*
 * Once the death check reports anything but Continue, this hides the balls, waits, then reports a
 * win or a draw. A win raises Match.Goal; a draw starts a replay after another 3 s.
 */
using System.Collections;
using UnityEngine;
using TMPro;
using UnityEngine.Events;


public static class ToasterDeathOutcomeManager
{
	#region MAIN METHODS
	public static void ProcessOutcome(MonoBehaviour timerHolder, UnityAction OnStartTimer, UnityAction OnWin, UnityAction OnDraw)
	{
		// While the outcome is Continue nothing happens. The coroutine runs on timerHolder, so it
		// lives only as long as that object.
		if (ToasterLife.CheckDeathOutcome() != ToasterDeathOutcome.Continue)
		{
			OnStartTimer.Raise();
			Ball.HideAllWithPuff();
			timerHolder.StartCoroutine(Timer(OnWin, OnDraw));
		}
	}
	private static IEnumerator Timer(UnityAction OnWin, UnityAction OnDraw)
	{
		yield return new WaitForSeconds(0.75f);

		ReplayMaster.StopSave();
		yield return new WaitForSeconds(0.85f);

		// Checked again after 1.6 s in total. If the outcome is back to Continue, nothing more
		// happens.
		ToasterDeathOutcome outcome = ToasterLife.CheckDeathOutcome();
		if (outcome == ToasterDeathOutcome.Win)
		{
			// The winner is the team of the first living toaster in Currents. LeftTeam is used
			// when none is alive.
			PlayerTeam winTeam = PlayerTeam.LeftTeam;
			foreach (var toaster in Toaster.Currents)
			{
				if (!toaster.toasterLife.isDead)
				{
					winTeam = toaster.playerConfig.team;
					break;
				}
			}

			OnWin.Raise();
			Match.Goal.Raise(winTeam);
		}
		else if (outcome == ToasterDeathOutcome.Draw)
		{
			OnDraw.Raise();
			yield return new WaitForSeconds(3);
			ReplayMaster.StartReplay();
		}
	}
	#endregion
}
