/*
 * Serializable view data for one join slot, owned by JoinMenuSlot rather than being a component.
 * UpdateView runs every frame. It shows one state panel out of four, applies the normal or locked
 * locker materials, and picks a single or double join prompt from the available input kinds. The
 * other methods set the player number text, the submit and exit icons and the join sound on
 * joining, and the direction key icons.
 */
using UnityEngine;
using UnityEngine.UI;
[System.Serializable]
public class JoinMenuView
{
	public JoinMenuLocker locker;
	public GameObject     noController;
	public GameObject     pressToJoin;
	public GameObject     wait;
	public InputIconView  doubleChoiceKeyboard;
	public InputIconView  singleChoice;
	public GameObject     persoSelectBox;
	public Text           playerNumber;
	public Text           noControllerText;
	public InputIconView  submitIcon;
	public InputIconView  exitIcon;
	public JoinMenuLockerMaterialProfile normalMaterials;
	public JoinMenuLockerMaterialProfile lockedMaterials;

	public AudioSource mainSource;

	public JoinMenuAudioProfile audioProfile;

	public KeyboardAxisIcon leftKeyIcon;
	public KeyboardAxisIcon rightKeyIcon;

	/// <summary>
	/// nb is appended to the localized "player_first_letter" text. The no-controller text has "XXX"
	/// replaced by nb plus its ordinal suffix, so 2 becomes "2" followed by the "ordinal_suffix_2"
	/// text.
	/// </summary>
	public void SetPlayerNumber(int nb)
	{
		playerNumber.text = Localization.GetText("player_first_letter") + nb;
		string ordinal = nb + GetOrdinalSuffix(nb);
		noControllerText.text = Localization.GetText("menu_join_locker_no_controller").Replace("XXX", ordinal);
	}

	public void SetInputIcons(int player, int submitAction, int exitAction)
	{
		submitIcon.Show();
		submitIcon.lookTable.DisplayInputIcon(submitIcon, player, submitAction);

		exitIcon.Show();
		exitIcon.lookTable.DisplayInputIcon(exitIcon, player, exitAction);
	}

	public void OnJoin()
	{
		// The join sound is optional per audio profile; no clip set means no sound.
		if (audioProfile.join != null)
		{
			mainSource.PlayOneShotFromSet(audioProfile.join);
		}
	}

	public void UpdateView(bool joined, bool waiting, bool locked, bool keyboardAvailable, bool gamepadAvailable, KeyCode joinKey, int playerID)
	{
		// Exactly one of the four panels is active. A joined slot shows the selection box.
		// Otherwise a locked slot shows no-controller, an unlocked waiting slot shows wait, and
		// the rest show press-to-join.
		persoSelectBox.SetActive(joined);
		noController.SetActive(locked && !joined);
		wait.SetActive(!locked & waiting && !joined);
		pressToJoin.SetActive(!joined && !locked && !waiting);

		playerNumber.gameObject.SetActive(!joined);
		noControllerText.gameObject.SetActive(!joined);

		// Materials are reassigned every frame, not only when the locked flag changes.
		ApplyLockerMaterials(locked);

		// The double prompt appears when both keyboard and gamepad are available, the single
		// prompt when exactly one is (XOR), and neither when none is.
		doubleChoiceKeyboard.transform.parent.gameObject.SetActive(keyboardAvailable & gamepadAvailable);
		singleChoice.transform.parent        .gameObject.SetActive(keyboardAvailable ^ gamepadAvailable);

		if (keyboardAvailable)
		{
			singleChoice         .lookTable.DisplayInputIcon(singleChoice,         joinKey);
			doubleChoiceKeyboard .lookTable.DisplayInputIcon(doubleChoiceKeyboard, joinKey);
		}
		else
		{
			// With no keyboard, the single prompt always shows the Xbox A button.
			singleChoice         .lookTable.DisplayInputIcon(singleChoice,         XBoxInput.A);
		}

		// Left and right key icons appear only for joined players whose ID is 4 or more.
		leftKeyIcon. gameObject.SetActive(playerID > 3 & joined);
		rightKeyIcon.gameObject.SetActive(playerID > 3 & joined);
	}

	public void UpdateDirectionKeyIcons(int playerID)
	{
		leftKeyIcon.playerId  = playerID;
		rightKeyIcon.playerId = playerID;

		leftKeyIcon.UpdateView();
		rightKeyIcon.UpdateView();
	}

	public void ApplyLockerMaterials(bool locked)
	{
		// locked chooses the locked profile; otherwise the normal one is used.
		JoinMenuLockerMaterialProfile profile = locked ? lockedMaterials : normalMaterials;

		locker.locker.material = profile.locker;
		locker.door  .material = profile.door;
		locker.handle.material = profile.handle;
	}

	/// <summary>
	/// Only 1, 2 and 3 get their own suffix keys; every other number, including 11 or 21, uses the
	/// default key.
	/// </summary>
	private string GetOrdinalSuffix(int nb)
	{
		string suffix = Localization.GetText("ordinal_suffix_default");
		if (nb == 1) suffix = Localization.GetText("ordinal_suffix_1");
		if (nb == 2) suffix = Localization.GetText("ordinal_suffix_2");
		if (nb == 3) suffix = Localization.GetText("ordinal_suffix_3");
		return suffix;
	}
}
