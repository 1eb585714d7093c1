using UnityEngine;

public class LayoutDependantIcon : MonoBehaviour {

    public DisplayInputIconOnEnable icon;

    // the component that we're updating for whether we're using a
    // keyboard or gamepad
    void Reset() {
        icon = GetComponent<DisplayInputIconOnEnable>();
    }

    /// <summary>
    /// the icon is refreshed on regaining focus, since the player may have switched between
    /// keyboard and gamepad meanwhile.
    /// </summary>
    void OnApplicationFocus(bool focusStatus) {

        // ignore if we're losing focus
        if (!focusStatus) return;

        // update
        icon.UpdateInputView();

    }

    void Start() {

        // update
        icon.UpdateInputView();

    }
}
