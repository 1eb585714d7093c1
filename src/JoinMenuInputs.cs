/*
 * Per-frame input bridge for the JoinMenu on the same object. Update reads inputs, then sets the
 * first join key, then recomputes slot views. Inputs are skipped unless the JoinMenu is the
 * current menu, but the key and view updates still run.
 */
using UnityEngine;
using UnityEngine.UI;
using Rewired;
public class JoinMenuInputs : MonoBehaviour {
    public string joinGameAction = "JoinGame";
    public string menuSubmitAction = "Submit";
    public string menuNextAction = "Start";
    public string menuCancelAction = "Cancel";
    public string menuNavigationX = "NavigationX";
    JoinMenu menu;

    void Start() {
        menu = GetComponent<JoinMenu>();
    }
    void Update() {
        CheckInputs();
        menu.FirstJoinKey = GetFirstJoinKeyCode();
        menu.UpdateSlotsViews();
    }
    void CheckInputs() {
        if ( Menu.Current != menu ) return;
        for ( int i = 0; i < menu.slots.Length; i ++ ) {
            // Only a joined, ready slot's player can trigger Continue, which itself checks
            // canStart.
            if ( menu.slots[i].Joined && 
                ReInput.players.GetPlayer(menu.slots[i].RePlayerID).GetButtonDown(menuNextAction) &&
                menu.slots[i].Joined && 
                menu.slots[i].ready
            ) menu.Continue();
        }
        // Activate players with key
        for ( int i = 0; i < ReInput.players.playerCount; i ++ ) {
            Rewired.Player rePlayer = ReInput.players.GetPlayer(i);
            // Join and menu cancel are checked for every Rewired player, joined or not;
            // CancelPress drops those already playing.
            if ( rePlayer.GetButtonDown(joinGameAction) ) menu.AssignNextPlayer(rePlayer.id);
            if ( rePlayer.GetButtonDown(menuCancelAction) ) menu.CancelPress(rePlayer);
        }
        // Set menu navigation according to keys.
        for ( int i = 0; i < menu.slots.Length; i ++ ) { 
            if ( menu.slots[i].Joined ) {
                Rewired.Player player = ReInput.players.GetPlayer(menu.slots[i].RePlayerID);
                if ( player.GetButtonDown(menuCancelAction) ) menu.slots[i].CancelPress();
                if ( player.GetButtonDown(menuSubmitAction) ) menu.slots[i].SubmitPress();
                // The raw axis is copied; JoinMenuCharacterNav applies its own ±0.7 threshold.
                menu.slots[i].characterNav.navInput.x = player.GetAxis(menuNavigationX);
            }
        }
    }
    KeyCode GetFirstJoinKeyCode() {
        // availableKeyboards comes from the previous UpdateSlotsViews call, because this runs
        // before this frame's recount.
        if ( menu.availableKeyboards == 0 ) return KeyCode.None;
        for (int i = 0; i < ReInput.players.playerCount; i++) {
            Rewired.Player player = ReInput.players.GetPlayer(i);
            if (player.controllers.hasKeyboard && !player.isPlaying) {
                // Uses the key bound to the join action for the first keyboard player that is not
                // yet playing.
                return player.controllers.maps.GetFirstElementMapWithAction(joinGameAction, true).keyCode;
            }
        }
        return KeyCode.None;
    }
}
