/*
 * Shows one input icon on an InputIconView by asking the view's look table to draw it. iconMode
 * picks the source: a KeyCode, a mouse button, a Rewired player and action, an XBoxInput, or an
 * action id in a ControllerIconMap.
 */
using UnityEngine;

public class DisplayInputIconOnEnable : MonoBehaviour
{
    public InputIconMode iconMode;
    public InputIconView view;

    public int playerId;
    public int actionId;
    public int categoryId;

    public XBoxInput xBoxInput;

    public KeyCode keyCode;
    public InputMouseButton mouseButton;

    public bool displayOnEnable = true;

    public ControllerIconMap controllerIconMap;

    private void Reset()
    {
        // Reset runs when the component is added or reset in the editor, so the view on the same
        // object is picked up automatically.
        view = GetComponent<InputIconView>();
    }

    /// <summary>
    /// With displayOnEnable, refreshes on every enable, so the icon tracks binding or layout
    /// changes made while it was hidden.
    /// </summary>
    private void OnEnable()
    {
        if (displayOnEnable) UpdateInputView();
    }

    /// <summary>
    /// view and view.lookTable must be assigned. A mode not listed below leaves the view unchanged,
    /// and PlayerAndAction reads playerId and actionId.
    /// </summary>
    public void UpdateInputView()
    {
        if (iconMode == InputIconMode.KeyCode)
        {
            view.lookTable.DisplayInputIcon(view, keyCode);
        }
        else if (iconMode == InputIconMode.Mouse)
        {
            view.lookTable.DisplayInputIcon(view, mouseButton);
        }
        else if (iconMode == InputIconMode.PlayerAndAction)
        {
            view.lookTable.DisplayInputIcon(view, playerId, actionId);
        }
        else if (iconMode == InputIconMode.XBoxInput)
        {
            view.lookTable.DisplayInputIcon(view, xBoxInput);
        }
        else if (iconMode == InputIconMode.FromControllerIconMap)
        {
            view.lookTable.DisplayInputIcon(view, controllerIconMap, actionId);
        }
    }
}
