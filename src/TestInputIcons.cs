using UnityEngine;
using Rewired;

/// <summary>
/// Previews icons in play mode. With onGuiDetect off, pressing Return shows the icon bound to
/// actionId for the chosen player; with it on, OnGUI shows the icon for each key pressed or mouse
/// button clicked.
/// </summary>
public class TestInputIcons : MonoBehaviour {

    public RewiredIconLookTable lookTable;
    public InputIconView view;

    public bool onGuiDetect = false;

    public int player;
    public int actionId;

    private Player rPlayer;

    private void Update()
    {
        if (onGuiDetect)
        {
            return;
        }
        if (Input.GetKeyDown(KeyCode.Return))
        {
            rPlayer = ReInput.players.GetPlayer(player);
            lookTable.DisplayInputIcon(view, rPlayer, actionId);
        }
    }

    private void OnGUI()
    {
        if (!onGuiDetect)
        {
            return;
        }
        Event e = Event.current;

        // Keyboard detect
        if (e.isKey)
        {
            // OnGUI also sends KeyDown events that carry only a character with KeyCode.None, and
            // those are skipped.
            if (e.type == EventType.KeyDown && e.keyCode != KeyCode.None)
            {
                lookTable.DisplayInputIcon(view, e.keyCode);
            }
        }
        // Mouse detect
        else if (e.isMouse)
        {
            if (e.type == EventType.MouseDown)
            {
                // Event.button (0 for left, 1 for right, 2 for middle) is cast straight to
                // InputMouseButton, unlike the Rewired path, which subtracts 3 from the element
                // id.
                InputMouseButton mouseButton = (InputMouseButton)e.button;

                lookTable.DisplayInputIcon(view, mouseButton);
            }
        }
    }
}
