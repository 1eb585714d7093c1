using UnityEngine;
using Rewired;

/// <summary>
/// Routes each joined player's controller to the team menu and to that player's slot.
/// </summary>
public class TeamMenuInputs : MonoBehaviour
{
	public TeamMenu menu;

	void Reset()
	{
		menu = GetComponent<TeamMenu>();
	}

	void Update()
	{
		for (int i = 0; i < menu.slots.Length; i++)
		{
			TeamMenuSlot slot = menu.slots[i];

			// Skips slots whose player ID has no matching Rewired player, avoiding an invalid
			// GetPlayer call.
			if (slot.playerConfig.joined && slot.playerConfig.playerID < ReInput.players.playerCount)
			{
				Player player = ReInput.players.GetPlayer(slot.playerConfig.playerID);

				if (player.GetButtonDown(MyInputs.MenuStart))
					menu.Confirm();

				// The menu is cancelled once a frame, however many players or keys ask for it.
				if (player.GetButtonDown(MyInputs.MenuCancel) || Input.GetKeyDown(KeyCode.Escape))
				{
					menu.Cancel();
					return;
				}

				slot.navAxis = player.GetAxis(MyInputs.MenuNavX);
			}
		}
	}
}
