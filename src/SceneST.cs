using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Persistent scene loader that hides each scene change behind a shader transition.
/// </summary>
public class SceneST : MonoBehaviour {

    //= PERSISTENCE =//
    private static SceneST current;
    public static SceneST Current => current;            // Called in the Core scene

    //= Variables =//
    public Material transitionMaterial;
    public float transitionDuration = 0.5f;
    public AnimationCurve transitionEasing;
    public FadeAlphaCanvasGroup fadeLoading;
    public float showLoadingDelay;
    public bool test = false;

    private TweenProgress tween = new TweenProgress();
    bool screenHidden = false;
    float hideScreenTime;
    bool countLoadingDelay;

    private bool transitioning;

    // Making sure the transition stays persistent
    void Awake() {
        // The first instance stays for good and resets the shader to fully revealed; duplicates
        // destroy themselves.
        if(current == null) {
            current = this;
            DontDestroyOnLoad(gameObject);
            transitionMaterial.SetFloat("_Progress", 0);
            // Unscaled time keeps the transition running while the game is paused.
            tween.unscaledTime = true;
        }
        else
            Destroy(gameObject);
    }

    // Loads a scene by name, with or without transitions
    public static void LoadScene(string sceneName) {
        LoadScene(sceneName, true);
    }
    public static void LoadScene(string sceneName, bool transition) {
        // Without an instance, or with transition false, the scene loads at once.
        if(current != null & transition) {
            current.StartTransitionToScene(sceneName);
        } else {
            LoadSceneWithManager(sceneName);
        }
    }

    #region Methods
    //= Methods =//
    private void StartTransitionToScene(string sceneName) {
        // Extra requests during a transition are ignored, so rapid clicks load only one scene.
        if (!transitioning) {
            transitioning = true;
            StartCoroutine(SceneTransition(sceneName));
        }
    }

    private static void LoadSceneWithManager(string sceneName) {
        // Gives the reset hook the old and new scene names before the switch.
        Reseter.BeforeSceneChange(SceneManager.GetActiveScene().name, sceneName);
        SceneManager.LoadScene(sceneName);
    }

    private IEnumerator SceneTransition(string sceneName) {
        // The scene loads only once the screen is fully covered, after one transition duration of
        // real time.
        HideScreen();

        // Wait until the transition is at the highest point :)
        yield return StartCoroutine(WaitForRealSeconds(transitionDuration));
        LoadSceneWithManager(sceneName);
        gameObject.SetActive(true);
        enabled = true;
      
        // Real time too, so a time scale of 0 does not hold the reveal back.
        yield return StartCoroutine(WaitForRealSeconds(0.2f));
        RevealScreen();

        // Now we wait again until the new scene has been properly revealed
        yield return StartCoroutine(WaitForRealSeconds(transitionDuration));
        // Cleared only after the reveal ends, so a new load cannot start halfway through.
        transitioning = false;
    }

    /// <summary>
    /// Counts real time, so it still finishes while the time scale is 0.
    /// </summary>
    public static IEnumerator WaitForRealSeconds(float time) {
        float start = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup < start + time) {
            yield return null;
        }
    }

    public void HideScreenInstantly()
    {
        transitionMaterial.SetFloat("_Progress", 1);
    }

    public void RevealScreenInstantly()
    {
        transitionMaterial.SetFloat("_Progress", 0);
    }

    public void HideScreen() {
        tween.SetDuration(transitionDuration);
        tween.SetDirection(ProgressDirection.Up);
        tween.StartTween();

        screenHidden = true;
        // The loading icon delay is measured on real time from this point.
        hideScreenTime = Time.realtimeSinceStartup;
        countLoadingDelay = true;

    }

    public void RevealScreen() {
        tween.SetDuration(transitionDuration);
        tween.SetDirection(ProgressDirection.Down);
        tween.StartTween();
        fadeLoading.FadeOut();

        screenHidden = false;
        countLoadingDelay = false;
    }
    #endregion

    //= Update =//
    private void Update() {
        // Creates a pretty swirling effect on the transition
        transitionMaterial.SetFloat("_RealTime", Time.time * 0.05f);

        // The loading icon is faded in after an extra delay
        if (screenHidden && countLoadingDelay && Time.realtimeSinceStartup > hideScreenTime + showLoadingDelay) {
            fadeLoading.FadeIn();
            countLoadingDelay = false;
        }

        // Updates the transition while the light transition is happening. Could do it with a coroutine, but I'm too lazye specially with the transition property so.. :/
        if (tween.Updating) {
            tween.UpdateTween();      
            float p = tween.Progress;

            // The reveal mirrors the easing curve, so both directions share one shape: p = 1 -
            // curve(1 - t).
            if(tween.Direction == ProgressDirection.Up) {
                p = transitionEasing.Evaluate(tween.Progress);
            } else {
                p = 1 - transitionEasing.Evaluate(1-tween.Progress);
            }
            transitionMaterial.SetFloat("_Progress", p);
        }


        // Some debugging
        if(test) {
            if(screenHidden) {
                RevealScreen();
            }
            else {
                HideScreen();
            }
            test = false;
        }
    }
}
