/*
 * Binds the toaster to the Rewired player given by its config's player ID. Each frame, unless
 * paused, replaying, blocked by the match intro or hidden, button presses trigger the main action,
 * and left or right presses and releases go to the matching slot.
 */
using UnityEngine;
using Rewired;

[RequireComponent(typeof(Toaster))]
public class ToasterInputs : MonoBehaviour
{
	Toaster toaster;

	public Player rewiredPlayer;
	int _playerID;

	public int PlayerID
	{
		get{
			return _playerID;
		}
		set{
			SetPlayerID(value);
		}
	}

	void Start()
	{
		toaster = GetComponent<Toaster>();
		SetPlayerID(toaster.playerConfig.playerID);
	}

	public void SetPlayerID(int _id)
	{
		_playerID = _id;
		rewiredPlayer = ReInput.players.GetPlayer(_playerID);
		// A player whose config is not joined is marked as not playing.
		rewiredPlayer.isPlaying = toaster.playerConfig.joined;
	}

	void Update()
	{
		if(!PauseManager.Paused && !ReplayMaster.Replaying && !MatchIntro.BlockControls && !toaster.Hidden)
		{
			if(rewiredPlayer.GetButtonDown(MyInputs.Action))
			{
				toaster.MainAction();
			}
			if(rewiredPlayer.GetButtonDown(MyInputs.Left))
			{
				toaster.leftSlot.Press();
			}
			if(rewiredPlayer.GetButtonUp(MyInputs.Left))
			{
				toaster.leftSlot.Release();
			}
			if(rewiredPlayer.GetButtonDown(MyInputs.Right))
			{
				toaster.rightSlot.Press();
			}
			if(rewiredPlayer.GetButtonUp(MyInputs.Right))
			{
				toaster.rightSlot.Release();
			}
		}
	}
}
