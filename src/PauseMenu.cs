/*
 * Runs the pause screen's buttons on top of PauseManager: resume and cancel unpause, restart and
 * exit load scenes, and options opens the option menu. Disabling the menu also unpauses. On
 * opening, the current selection gets the resume button's selected colour.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseMenu : MenuOneShot {
    public PauseManager pauseManager;

    public Button resumeButton;
    public Button restartButton;
    public Button optionButton;
    public Button exitButton;

    public OptionMenu optionMenu;

    protected override void OnEnable() {
        base.OnEnable();
    }

    protected override void OnDisable() {
        base.OnDisable();
        // However the menu gets disabled, the pause flag is cleared with it.
        pauseManager.SetPausedState(false);
    }

    public override void OpenNewMenu(UnityEngine.Events.UnityAction onConfirm, UnityEngine.Events.UnityAction onCancel)
    {
        base.OpenNewMenu(onConfirm, onCancel);

        ButtonColorSelect bcs = resumeButton.GetComponent<ButtonColorSelect>();

        // The module is looked up among the children if it has not been assigned yet.
        if (inputModule == null) inputModule = GetComponentInChildren<MenuInputModule>();
        // Only a selection that has a Button is coloured, using the selected colour from the
        // ButtonColorSelect on the resume button.
        if (inputModule.Selected != null && inputModule.Selected.GetComponent<Button>() != null)
            inputModule.Selected.GetComponent<Button>().image.color = bcs.selectedColor;
    }

    //= Methods =//
    protected override void InitButtons() {
        resumeButton.onClick.AddListener(delegate {
            pauseManager.SetPausedState(false);
        });
        restartButton.onClick.AddListener(delegate () {
            SceneST.LoadScene("Classic Match");    //Restart the game
        });

        optionButton.onClick.AddListener(delegate () {
            optionMenu.OpenNewMenu();
        });
        exitButton.onClick.AddListener(delegate () {
            SceneST.LoadScene("Menu Game");
        });
        
    }

    public void DisplayUnplugMessage(int player)
    {
        string text = "";
        // Indices 0 to 3 get the gamepad text, and any higher index gets the keyboard text.
        if (player <= 3)
        {
            text = Localization.GetText("unplug_gamepad");
        }
        else
        {
            text = Localization.GetText("unplug_keyboard");
        }
        MessageBox.OpenMessageBox(text);
    }

    //= Button Functions =//
    public override void Cancel() {
        pauseManager.SetPausedState(false);
    }

}
