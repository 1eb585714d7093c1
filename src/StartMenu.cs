/*
 * Wires the title screen buttons: start and credits load scenes, exit quits the application,
 * options opens the option menu, and the message button shows the full message object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StartMenu : Menu {
    public Button startButton;
    public Button optionButton;
    public Button creditsButton;
    public Button exitButton;
    public Button messageButton;

    public MenuOneShot optionMenu;
    public GameObject messageFull;


    //= Methods =//
    protected override void InitButtons() {
        startButton.onClick.AddListener(delegate {
            SceneST.LoadScene("Menu Join");
        });

        optionButton.onClick.AddListener(delegate () {
            optionMenu.OpenNewMenu();
        });

        creditsButton.onClick.AddListener(delegate () {
            SceneST.LoadScene("Credits");
        });

        exitButton.onClick.AddListener(delegate () {
            Application.Quit();
        });

        messageButton.onClick.AddListener(delegate () {
            messageFull.SetActive(true);
        });
    }

    /// <summary>
    /// Yields one frame before selecting the message button, so the selection happens on the frame
    /// after the coroutine starts.
    /// </summary>
    public IEnumerator ReselectButton() {
        yield return null;
        inputModule.Select(messageButton);
    }
}
