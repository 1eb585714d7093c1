/*
 * Tints the button image with selectedColor while the event system has it selected and with
 * normalColor otherwise; OnEnable resets it so every showing starts unselected.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;

public class ButtonColorSelect : MonoBehaviour, ISelectHandler, IDeselectHandler
{
    public Button button;

    [Header("Color")]
    public Color normalColor;
    public Color selectedColor;

    void Reset ()
    {
        button = GetComponent<Button>();
    }

    void OnEnable ()
    {
        button.image.color = normalColor;
    }

    public void OnSelect(BaseEventData eventData)
    {
        button.image.color = selectedColor;
    }

    public void OnDeselect(BaseEventData eventData)
    {
        button.image.color = normalColor;
    }
}
