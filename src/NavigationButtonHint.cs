/*
 * Sets a hint button's look: SetButton swaps between the gamepad and keyboard sprites, the active
 * state sets the group to full or quarter opacity, and Bump plays the squash effect.
 */
using UnityEngine;
using UnityEngine.UI;
public class NavigationButtonHint : MonoBehaviour {
    public Image buttonImage;
    public Sprite gamepadSprite, keyboardSprite;
    public CanvasGroup group;

    public SquashBump bump;

    public void SetButton(bool gamepad)
    {
        buttonImage.sprite = gamepad ? gamepadSprite : keyboardSprite;
    }

    public void SetButtonActive(bool state)
    {
        if (state)
        {
            EnableButton();
        }
        else
        {
            DisableButton();
        }
    }

    public void Bump()
    {
        bump.Bump();
    }

    public void DisableButton()
    {
        group.alpha = 0.25f;
    }
    public void EnableButton()
    {
        group.alpha = 1;
    }
}
