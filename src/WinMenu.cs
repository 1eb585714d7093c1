/*
 * End-of-match menu: hidden in Awake, revealed when Map.DisplayEndMenu fires, and fading its
 * background in on each enable. Its buttons replay the match, open the team menu and reload the
 * current scene when it completes, or go back to the main menu.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class WinMenu : Menu
{
	public Button retryButton;
	public Button swapTeamButton;
	public Button exitButton;

	public FadeAlphaImage background;

	public TeamMenu teamMenu;

	void Awake()
	{
		// The subscription is made before the object is deactivated, so the event still reaches
		// this inactive menu; OnDestroy removes it.
		Map.DisplayEndMenu += RevealMenu;

		gameObject.SetActive(false);
		// The canvas is enabled while the object itself stays hidden, so the menu draws as soon as
		// RevealMenu activates it.
		GetComponent<Canvas>().enabled = true;
	}

	void OnDestroy()
	{
		Map.DisplayEndMenu -= RevealMenu;
	}

	public void RevealMenu()
	{
		gameObject.SetActive(true);
	}

	protected override void OnEnable()
	{
		base.OnEnable();

		background.FadeIn();
	}

	protected override void InitButtons()
	{
		retryButton.onClick.AddListener(() =>
		{
			// Clears the flag before the match scene reloads.
			Match.IntroActivated = false;
			SceneST.LoadScene("Classic Match");
		});

		swapTeamButton.onClick.AddListener(() =>
		{
			teamMenu.OpenNewMenu(() =>
			{
				// On completion the current scene is reloaded, so the new teams take effect.
				SceneST.LoadScene(SceneManager.GetActiveScene().name);
			}, null);
		});

		exitButton.onClick.AddListener(() =>
		{
			SceneST.LoadScene("Menu Game");
		});
	}
}
