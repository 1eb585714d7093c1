/*
 * Shows a message with a row of option buttons through one static box, which the first MessageBox
 * to wake claims. OpenMessageBox rebuilds the buttons and sets the text, then opens the menu. Each
 * button runs its own callback and then hides the box, which Close can also do from anywhere.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class MessageBox : MenuOneShot {

    /// <summary>
    /// Set only by the first instance's Awake. Every static call returns quietly while it is null,
    /// so messages sent before any box has woken are dropped.
    /// </summary>
    private static MessageBox currentBox;

    //= Variables =//
    public MessageBoxOptionButton optionPrefab;
    public RectTransform buttonContainer;
    public TextMeshProUGUI textBox;
    public SquashBump squash;
    public MenuInputModule module;
    private List<Button> currentButtons = new List<Button>();

    public Canvas canvas;

    private void Awake()
    {
        if(currentBox == null)
        {
            currentBox = this;
        }
        gameObject.SetActive(false);
    }

    protected override void OnEnable() {
        base.OnEnable();
        if(squash != null) squash.AppearWithBump();
    }

    public static void OpenMessageBox(string text) {
        if(currentBox == null)
        {
            return;
        }
        OpenMessageBox(text , new MessageBoxOption("OK", currentBox.Confirm));
    }

    public static void OpenMessageBox(string text, params MessageBoxOption[] _options)
    {
        if(currentBox == null)
        {
            return;
        }
        // Buttons are rebuilt before OpenNewMenu runs, so the first new button is already the
        // module's selection when the menu opens.
        currentBox.canvas.enabled = true;
        currentBox.CreateButtons(_options);
        currentBox.textBox.text = text;
        currentBox.OpenNewMenu();
    }

    public static void Close()
    {
        if (currentBox == null) {
            return;
        }
        currentBox.gameObject.SetActive(false);
    }

    //= Main Methods =//
    public void CreateButtons(MessageBoxOption[] options) {
        // Deletes the current buttons if there are any
        for(int i = buttonContainer.childCount-1; i >= 0; i--) {
            // Destroy waits until the end of the frame, so the old buttons stay alive for the rest
            // of this frame, but the Clear below drops them from currentButtons.
            Destroy(buttonContainer.GetChild(i).gameObject);
        }
        currentButtons.Clear();
        for(int i = 0; i < options.Length; i++) {
            // Creates new buttons and connects them to the proper methods
            MessageBoxOptionButton buttonBase = Instantiate(optionPrefab, buttonContainer);
            buttonBase.styleView.text = options[i].text;
            buttonBase.styleView.button.onClick.AddListener(options[i].callback);
            buttonBase.styleView.ApplyModel();

            // Only the first option becomes the module's selection. With an empty array,
            // firstSelected and the selection keep their old values.
            if(i == 0) {
                module.firstSelected = buttonBase.button;
                module.Select(buttonBase.button, true);
            }

            // Adjusts the button's anchors and offsets and all that good stuff
            RectTransform butTransform = (RectTransform)buttonBase.transform;
            // Held as a float so that i / length is a fractional division. With three options, the
            // second button spans anchors 1/3 to 2/3, and the zero offsets make it fill that slice
            // exactly.
            float length = options.Length;
            butTransform.anchorMin = new Vector2(i / length, 0);
            butTransform.anchorMax = new Vector2((i + 1) / length, 1);
            butTransform.offsetMin = Vector2.zero;
            butTransform.offsetMax = Vector2.zero;

            // Adds it to the selectables


            currentButtons.Add(buttonBase.button);
        }
        // Navigation is a struct, so it is copied, changed and assigned back. The end buttons keep
        // their prefab navigation on their outer side.
        for(int i = 0; i < currentButtons.Count; i++) {
            Navigation newNav = currentButtons[i].navigation;
            if(i > 0) {
                newNav.selectOnLeft = currentButtons[i - 1];
            }
            if(i < currentButtons.Count-1) {
                newNav.selectOnRight = currentButtons[i + 1];
            }
            currentButtons[i].navigation = newNav;
            // Every option also closes the box after its own callback, which was added first,
            // unless that callback opened the box again with new buttons.
            Button button = currentButtons[i];
            // The local copy gives each listener its own button. If the lambda captured the loop
            // variable i, every listener would read its final value.
            currentButtons[i].onClick.AddListener(() => { if (currentButtons.Contains(button)) Close(); });
        }
    }
}

public struct MessageBoxOption
{
    public string text;
    public UnityEngine.Events.UnityAction callback;
    public MessageBoxOption(string _text, UnityEngine.Events.UnityAction _callback)
    {
        text = _text;
        callback = _callback;
    }

}
