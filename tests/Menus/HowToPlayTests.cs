/*
 * Opens the how-to-play TV from the main game menu and checks its lights, ambient colour and
 * video. The test closes it once with Cancel and once by letting the video reach its end. Ambient
 * light is recorded before opening so that its restoration can be checked.
 */
using UnityEngine;
using UnityEngine.Video;
using Xunit;
using static MenuScenes;

public class HowToPlayTests : World
{
	[Fact]
	public void TheTvTurnsOnPlaysTheVideoAndCancelOrTheVideoEndTurnsItOff()
	{
		MainGameMenu menu = MainGame(Joined(Skins(2), (0, 0), (4, 1)));
		HowToPlay tv = menu.howToPlayMenu;
		tv.videoPlayer.clip = new VideoClip("How to play", 30);
		tv.lightsOffAmbient = Color.black;
		menu.gameObject.SetActive(true);
		Step(2);
		Color ambient = RenderSettings.ambientLight;
		Assert.False(tv.screenLight.gameObject.activeSelf || tv.screen.gameObject.activeSelf);

		// Two steps down from Start reach the How to play button.
		Push(0, MyInputs.MenuNavY, -1);
		Push(0, MyInputs.MenuNavY, -1);
		Press(0, MyInputs.MenuSubmit);
		Assert.Same(tv, Menu.Current);
		Assert.True(tv.screenLight.gameObject.activeSelf && tv.screen.gameObject.activeSelf);
		// Opening swaps the ambient light for the dark value set above.
		Assert.Equal(Color.black, RenderSettings.ambientLight);
		StandIn.Engine.Run(1.1f);
		Assert.True(tv.videoPlayer.isPlaying);
		Press(4, MyInputs.MenuCancel);
		Assert.Same(menu, Menu.Current);
		Assert.False(tv.videoPlayer.isPlaying || tv.screenLight.gameObject.activeSelf);
		Assert.Equal(ambient, RenderSettings.ambientLight);
		// The light goes off at once, but the screen waits for its exit animation.
		StandIn.Engine.Run(1.1f);
		Assert.False(tv.screen.gameObject.activeSelf);

		// The selection is still on How to play, so this reopens it.
		Press(0, MyInputs.MenuSubmit);
		StandIn.Engine.Run(1.1f);
		tv.videoPlayer.ReachEnd();
		Assert.Same(menu, Menu.Current);
		Assert.False(tv.gameObject.activeSelf);
		NoErrors();
	}
}
