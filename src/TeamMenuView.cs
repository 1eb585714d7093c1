/*
 * Holds slot layout numbers for TeamMenu and shows the confirm hint only while the menu is ready.
 */
using UnityEngine;

[System.Serializable]
public class TeamMenuView
{
	public GameObject confirmHint;

	public int slotSpacingX;
	public int slotUpYPos;
	public int slotDownYPos;

	public void UpdateView(TeamMenu menu)
	{
		confirmHint.SetActive(menu.Ready);
	}
}
