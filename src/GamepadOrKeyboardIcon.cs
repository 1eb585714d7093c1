/*
 * Swaps an Image's sprite between the gamepad and keyboard icons, applying it on enable and again
 * on any frame where the public gamepad flag has changed.
 */
using UnityEngine;
using UnityEngine.UI;
public class GamepadOrKeyboardIcon : MonoBehaviour {
    public bool gamepad;
    bool lastGamepad;
    public Sprite gamepadIcon;
    public Sprite keyboardIcon;
    public Image image;

    void OnEnable() {
        ApplyIcon();
    }
    void Update() {
        if ( gamepad != lastGamepad ) ApplyIcon();
    }
    void ApplyIcon() {
        image.sprite = gamepad ? gamepadIcon : keyboardIcon;
        lastGamepad = gamepad;
    }
}
