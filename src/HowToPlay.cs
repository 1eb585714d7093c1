using System.Collections;
using Rewired;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

public class HowToPlay : Menu {
    // when the menu is turned on and off, the light turns on and off and
    // the screen's size changes
    // these both alter, and have to be reset, the lightbulb and the screen

    public Light screenLight;
    public AnimatorHideable screen; // CRT animation
    private Color defaultAmbient;
    public Color lightsOffAmbient;

    public AudioSource mainSource;
    public AudioClipSet screenOnSound;
    public AudioClipSet screenOffSound;
    public AudioClipSet lightSwitchSound;

    public VideoPlayer videoPlayer;

    public Image backGradient;
    public Color gradientColor;
    private Color defaultBackGradient;

    public Material screenMaterialWhite;
    public Material screenMaterialGrey;
    public Material screenMaterialVideo;
    public MeshRenderer screenMeshRenderer;

    /// <summary>
    /// has to run before the menu is first shown, since OnDisable restores the ambient light and
    /// gradient colour saved here.
    /// </summary>
    public void Init() {
        // save the default values
        defaultAmbient = RenderSettings.ambientLight;
        defaultBackGradient = backGradient.color;

        // turn off everything
        screenLight.gameObject.SetActive(false);

        // hide immediately
        screen.HideInstant();
    }

    void Awake() {
        // when the ending of the video is reached, we'll disable the screen
        videoPlayer.loopPointReached += Disable;
    }

    void OnDestroy() {
        // stop listening for the ending of the video
        videoPlayer.loopPointReached -= Disable;
    }

    protected override void OnEnable() {
        base.OnEnable();

        // switch out the animators
        screen.Show();
        screenLight.gameObject.SetActive(true);
        RenderSettings.ambientLight = lightsOffAmbient;
        backGradient.color = gradientColor;
        screenMeshRenderer.material = screenMaterialGrey;
        // stopping first means every opening starts the video from the beginning rather than where
        // it was left.
        videoPlayer.Stop();

        // sounds!
        mainSource.PlayOneShotFromSet(lightSwitchSound);
        mainSource.PlayOneShotFromSet(screenOnSound);

        StartCoroutine(PlayVideoTimer());
    }

    // this is really messy
    // but this is when the material changes to the video one
    // this is because the video clip has pure black in it somewhere, which
    // has to be visible (it's a TV)
    // but we need it to be starting on the plain screen when it turns on
    // so we're swopping them out at the same time, so it looks natural
    IEnumerator PlayVideoTimer() {
        yield return new WaitForSeconds(1);
        screenMeshRenderer.material = screenMaterialVideo;
        videoPlayer.Play();
    }

    protected override void OnDisable() {
        base.OnDisable();

        // stop any coroutines (the video timer)
        StopAllCoroutines();

        // if the menu is gone, return
        // this happens when the whole GameObject is deactivated at once
        if (screen == null) return;

        // switch out material and turn light off
        RenderSettings.ambientLight = defaultAmbient;
        backGradient.color = defaultBackGradient;
        screenMeshRenderer.material = screenMaterialWhite;
        videoPlayer.Stop();
        screen.Hide();

        // sounds!
        mainSource.PlayOneShotFromSet(lightSwitchSound);
        mainSource.PlayOneShotFromSet(screenOffSound);
        screenLight.gameObject.SetActive(false);
    }

    void Update() {
        for (int i = 0; i < ReInput.players.playerCount; i++) {
            if (
                ReInput.players.GetPlayer(i).GetButtonDown(MyInputs.MenuCancel)
                && Menu.Current == this
            ) {
                // if several players press cancel in the same frame, the repeated SetActive(false)
                // changes nothing further.
                Back();
            }
        }
    }

    public void Back() {
        // close the game object
        // and all the animations in OnDisable run
        gameObject.SetActive(false);
    }

    // disable the screen
    public void Disable(VideoPlayer vp) {
        gameObject.SetActive(false);
    }
}
