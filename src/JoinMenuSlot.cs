/*
 * Represents one player's slot in the join menu. It pushes its join, ready, locked and waiting
 * state to its JoinMenuView every frame. It turns cancel and submit presses into join or
 * character-selection changes. Joining writes the player config, marks the displayed skin
 * assigned, switches the Rewired player from its "Assignment" maps to its "Default" maps and shows
 * the input icons. Leaving reverses this and clears the chosen skin.
 */
using UnityEngine;
using UnityEngine.UI;

public class JoinMenuSlot : MonoBehaviour
{
	public JoinMenuCharacterNav characterNav;
	public JoinMenuView         view;
	public GamePlayerConfig     playerConfig;
	public KeyCode              joinKey = KeyCode.Return;

	/// <summary>
	/// Whether characterNav accepted a submit; it is cleared only by a successful Cancel.
	/// </summary>
	public bool ready;
	public bool locked;
	public bool waiting;

	public bool keyboardAvailable;
	public bool gamepadAvailable;

	public bool Joined
	{
		get
		{
			return playerConfig.joined;
		}
	}
	public int RePlayerID
	{
		get
		{
			return playerConfig.playerID;
		}
	}
	public ToasterSkin displayedSkin;

	/// <summary>
	/// Action IDs handed to view.SetInputIcons so the slot shows the buttons for submitting and
	/// exiting.
	/// </summary>
	private const int submitActionId = 4;
	private const int exitActionId   = 5;

	private void Update()
	{
		view.UpdateView(playerConfig.joined, waiting, locked, keyboardAvailable, gamepadAvailable, joinKey, playerConfig.playerID);
	}

	/// <summary>
	/// Backs out one step at a time: a ready player cancels their selection, a joined player who is
	/// not ready leaves, and a slot that has not joined ignores the press.
	/// </summary>
	public void CancelPress()
	{
		// if joined but not ready
		if (Joined && !ready)
		{
			DisjoinGame();
		}
		// if joined and ready
		else if (Joined && ready)
		{
			bool success    = characterNav.Cancel();
			ready           = !success; // if could not exit, is still ready
		}
	}

	public void SubmitPress()
	{
		// Submit is only forwarded while the character navigator is active and the player is not
		// yet ready; ready then mirrors whether the navigator accepted it.
		if (Joined && characterNav.isActiveAndEnabled && !ready)
		{
			bool success    = characterNav.Submit();
			ready           = success;
		}
	}

	public void JoinGame(int rePlayer)
	{
		SetJoinedState(true, rePlayer);
	}

	public void DisjoinGame()
	{
		// Keeps the current player ID so the same Rewired player is released.
		SetJoinedState(false, playerConfig.playerID);
	}


	/// <summary>
	/// The config and skin are updated before the Rewired player and the view, so the view reads
	/// the new state. The direction key icons are refreshed for both join and leave.
	/// </summary>
	private void SetJoinedState(bool state, int playerId)
	{
		playerConfig.joined     = state;
		playerConfig.playerID   = playerId;

		if (displayedSkin != null)
		{
			displayedSkin.Assigned = state;
		}

		SetRewiredPlayerJoined(playerId, state);

		if (state)
		{
			view.SetInputIcons(playerId, submitActionId, exitActionId);
			view.OnJoin();
		}
		else
		{
			playerConfig.toasterSkin = null;
			// Ids past the Rewired player count have no player to leave, as in SetRewiredPlayerJoined.
			if (playerId < Rewired.ReInput.players.playerCount)
				Rewired.ReInput.players.GetPlayer(playerId).isPlaying = false;
		}

		view.UpdateDirectionKeyIcons(playerId);
	}

	public void SetRewiredPlayerJoined(int rePlayer, bool joined)
	{
		// IDs at or beyond the Rewired player count are ignored; with 4 players, ID 5 changes
		// nothing.
		if (rePlayer >= Rewired.ReInput.players.playerCount)
		{
			return;
		}

		Rewired.Player player = Rewired.ReInput.players.GetPlayer(rePlayer);
		player.isPlaying = joined;
		// The two map categories are switched in opposite directions: a joined player uses
		// "Default", an unjoined one uses "Assignment".
		player.controllers.maps.SetMapsEnabled( !joined, "Assignment");
		player.controllers.maps.SetMapsEnabled(  joined, "Default");
	}

	// to allow debugging in the editor, but should not be used otherwise
	public void SetRewiredPlayerJoinedForced(int rePlayer, bool joined)
	{
		// Does the same as SetRewiredPlayerJoined but without the player-count check.
		Rewired.Player player = Rewired.ReInput.players.GetPlayer(rePlayer);
		player.isPlaying = joined;
		player.controllers.maps.SetMapsEnabled( !joined, "Assignment");
		player.controllers.maps.SetMapsEnabled(  joined, "Default");
	}
}
