/*
 * Runs the join screen. Rewired players fill the slots in order, and the count of free controllers
 * decides which empty slots are open, waiting or locked. Start becomes possible once enough slots
 * are ready. JoinMenuInputs drives it each frame by setting FirstJoinKey and then calling
 * UpdateSlotsViews. Continue asks for confirmation and GoToNextMenu loads the next scene; Cancel
 * disjoins everyone, frees every skin and returns to the start menu.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Rewired;

public class JoinMenu : Menu {
	public string nextMenu;
    public JoinMenuSlot[] slots; 
    public ToasterSkinList skins;
    public bool disjoinAllOnStart;
    public int availableKeyboards;
    public int availableGamepads;

    private KeyCode _joinKey;
    public KeyCode FirstJoinKey {
        get {
            return _joinKey;
        }
        set {
            _joinKey = value;
        }
    }
    public int minPlayerToStart = 2;
    public bool canStart;
    bool lastCanStart;
    public int totalJoined;
    public SquashBump continueBump;
    public InputIconView continueInputIcon;
    public AudioSource uiAudioSource;
    public JoinMenuAudioProfile audioProfile;
    public MusicClip musicMenu;
    protected override void Start() {
        MusicPlayer.Play(musicMenu, 0.5f);
        SetPlayerNumbers();
        if (disjoinAllOnStart) DisjoinAll();
    }
    public void Continue() {
        if ( !canStart ) return;
        MessageBox.OpenMessageBox(
            Localization.GetText("menu_join_locker_mbox_2"),
            new MessageBoxOption(Localization.GetText("menu_nav_ok"), GoToNextMenu)
        );
    }
    public void GoToNextMenu() {
        // First we auto submit all unready players.
        for ( int i = 0; i < slots.Length; i ++ ) {
            // Joined but unready players get their current skin, or the next free one when that
            // skin is already taken.
            if ( !slots[i].ready && slots[i].Joined ) {
                JoinMenuCharacterNav nav = slots[i].characterNav;
                // Submit runs before each advance, so the current skin is tried first, then the
                // following ones in a wrap. Example with 4 skins and skin 2 taken: it tries 2,
                // then 3. After Count failed attempts the loop stops and the player stays unready.
                for ( int s = 0; s < nav.skinList.Count && !nav.Submit(); s ++ ) {
                    nav.currSkinID = (nav.currSkinID + 1) % nav.skinList.Count;
                }
            }
        }
        SceneST.LoadScene(nextMenu);
        if ( audioProfile.continuePress != null ) uiAudioSource.PlayOneShotFromSet(audioProfile.continuePress);
    }
    public void AssignNextPlayer(int rePlayer) {
        // The first unjoined slot gets the player; when every slot is joined the press is ignored.
        for ( int i = 0; i < slots.Length; i ++ ) {
            if ( !slots[i].Joined ) {
                slots[i].JoinGame(rePlayer);
                break;
            }
        }
    }
    public void CancelPress(Rewired.Player rePlayer) {
        // Only players not yet playing can open the leave dialog; joined players' cancel goes to
        // their slot instead.
        if ( rePlayer.isPlaying ) return;
        // A cancel from player 5 is ignored while player 4 is playing.
        if ( ReInput.players.GetPlayer(4).isPlaying && rePlayer.id == 5) return;
        MessageBox.OpenMessageBox(
            Localization.GetText("menu_join_locker_mbox_1"),
            new MessageBoxOption(Localization.GetText("menu_nav_ok"), Cancel)
        );
    }
    void Cancel() {
        DisjoinAll();
        SceneST.LoadScene("Menu Start");
    }
    void SetPlayerNumbers() {
        for ( int i = 0; i < slots.Length; i ++ ) {
            slots[i].view.SetPlayerNumber(i+1);
        }
    }

    public void UpdateSlotsViews() {
        int availabeControllers = GetAvailableControllers();
        int totalReady = 0;
        bool noWaiting = true;
        for ( int i = 0; i < slots.Length; i ++ ) {
            if ( !slots[i].Joined) {
                // Each unjoined slot uses up one free controller, and once none are left the later
                // unjoined slots are locked. Example: 2 free, slot 0 joined, slots 1–3 empty gives
                // slot 1 open, slot 2 waiting, slot 3 locked.
                slots[i].locked = availabeControllers <= 0;
                if ( slots[i].locked) continue;
                // Only the first open unjoined slot is not waiting; every later one waits.
                slots[i].waiting = !noWaiting;
                if ( noWaiting ) noWaiting = false;
                slots[i].joinKey = _joinKey;
                slots[i].gamepadAvailable = availableGamepads > 0;
                slots[i].keyboardAvailable = availableKeyboards > 0;
                availabeControllers --;
            }
            if ( slots[i].ready ) totalReady ++;
        }
        // Holds the ready count, not the joined count.
        totalJoined = totalReady;
        canStart = totalReady >= minPlayerToStart;
        UpdateView();
    }
    void UpdateView() {
        continueBump.gameObject.SetActive(canStart);
        // The bump and sound fire only on the frame start becomes possible, not on every frame
        // while it stays so.
        if ( lastCanStart != canStart ) {
            lastCanStart = canStart;
            if (canStart) {
                continueBump.Bump();
                if ( audioProfile.continueAppear != null ) uiAudioSource.PlayOneShotFromSet(audioProfile.continueAppear);
            }
        }
    }
    /// <summary>
    /// Counts players not yet playing. One with any joystick counts as a gamepad even if it also
    /// has a keyboard. Both counts are stored in fields that the slots and JoinMenuInputs read.
    /// </summary>
    int GetAvailableControllers() {
        availableGamepads = 0;
        availableKeyboards = 0;
        for ( int i = 0; i < ReInput.players.playerCount; i ++ ) {
            Rewired.Player player = ReInput.players.GetPlayer(i);
            if ( player.isPlaying ) continue;
            if ( player.controllers.joystickCount > 0 ) availableGamepads ++;
            else if ( player.controllers.hasKeyboard ) availableKeyboards ++;
        }
        return availableGamepads + availableKeyboards;
    }
    void DisjoinAll() {
        for ( int i = 0; i < slots.Length; i ++ ) {
            slots[i].DisjoinGame();
        }
        // Frees every skin on the shared list so all of them can be picked again.
        for ( int i = 0; i < skins.Count; i ++ ) {
            skins.skins[i].Assigned = false;
        }
    }
}
