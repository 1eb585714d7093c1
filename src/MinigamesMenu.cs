/*
 * Loads the scene named in previousSceneName when any player presses menu cancel while this is the
 * current menu.
 */
using UnityEngine;
using Rewired;

public class MinigamesMenu : Menu {
    public string previousSceneName = "Menu Game";

   private void Update() {
        for (int i = 0; i < ReInput.players.playerCount; i++) {
            if (ReInput.players.GetPlayer(i).GetButtonDown(MyInputs.MenuCancel) && Current == this) {
                Back();
            }
        }
    }

    public void Back() {
        SceneST.LoadScene(previousSceneName);
    }

}
