/*
 * Keeps a menu button's label in sync with its text fields and the current language, and scales
 * the button up or down as it gains or loses selection. Because of ExecuteInEditMode, ApplyModel
 * also runs in the editor and renames the GameObject after its label.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;
using DG.Tweening;

[ExecuteInEditMode]
public class ButtonStyleView : MonoBehaviour, ISelectHandler, IDeselectHandler
{
    [Header("Text")]
    public string localizedText;
    public string text;
    [Space]
    public TextMeshProUGUI tmpText;
    public Button button;

    [Header("Tween")]
    public TweenScaleUniform scaleTween;
    /// <summary>
    /// Mirrors the event system's selection and is updated even when no scale tween is assigned.
    /// </summary>
    bool selected;
    public bool Selected => selected;

    void Reset ()
    {
        button = GetComponent<Button>();
        tmpText = GetComponentInChildren<TextMeshProUGUI>();
        scaleTween = GetComponent<TweenScaleUniform>();
    }

    void OnEnable ()
    {
        ApplyModel();
        GlobalOptions.OnLanguageChange += ApplyModel;

        // If this button is already the input module's selection, the module is asked to reselect
        // it; the null checks let the button exist without a current menu.
        if (Menu.Current != null && Menu.Current.inputModule != null && Menu.Current.inputModule.Selected == button)
            Menu.Current.inputModule.ReselectCurrent();
    }

    void OnDisable()
    {
        GlobalOptions.OnLanguageChange -= ApplyModel;
    }

    public void OnSelect(BaseEventData eventData)
    {
        selected = true;
        if (scaleTween == null) return;
        scaleTween.StartTween(ProgressDirection.Up);
    }

    public void OnDeselect(BaseEventData eventData)
    {
        selected = false;
        if (scaleTween == null) return;
        scaleTween.StartTween(ProgressDirection.Down);
    }

    public void ApplyModel ()
    {
        string txt = text;
        // A null, empty or single-space key means no localization, so the raw text field is shown.
        if (localizedText != "" && localizedText != " " && localizedText != null)
            txt = Localization.GetText(localizedText);
        gameObject.name = "Button: " + txt;
        if (tmpText != null)
            tmpText.text = txt;
    }
}
