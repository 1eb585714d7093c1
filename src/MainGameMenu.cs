/*
 * Main menu after joining. Start picks a mini tutorial panel from the player ids of the active
 * toasters, wires four buttons and subscribes to menu changes so the locker hint and menu music
 * return when this menu is current again. A cancel from any player while it is current asks for
 * confirmation and goes back to the previous scene. The static firstPass flag enables the intro
 * animator only on the first Start in the process.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.Events;
using Rewired;
using DG.Tweening;

public class MainGameMenu : Menu {
    public string previousSceneName = "Menu Join";
    public Button startMatchButton;
    public Button minigamesButton;
    public Button tutorialButton;
    public Button optionButton;
    public OptionMenu optionMenu;
    public TeamMenu teamMenu;
    public GamePlayerConfig[] configs;
    public GameObject lockerRoomHint;
    public GameObject miniTutoGP;
    public GameObject miniTutoGPK1;
    public GameObject miniTutoGPK2;
    public GameObject miniTutoGPK1K2;
    public GameObject miniTutoK1K2;
    public HowToPlay howToPlayMenu;
    public MusicClip musicMenu;
    public Animator animator;
    static bool firstPass = true;

    protected override void OnEnable() {
        base.OnEnable();
        StartCoroutine(SelectFirst());
    }
    IEnumerator SelectFirst() {
        // Reselection waits one frame after enable instead of happening during it.
        yield return null;
        if ( inputModule != null ) inputModule.ReselectCurrent();
    }
    protected override void Start() {
        base.Start();
        DisplayCorrectTutorial();
        howToPlayMenu.Init();
        // Subscribed here and removed in OnDestroy, so the static event stops calling this menu
        // once it is destroyed.
        Menu.OnMenuChange += ChangeBackIconDisplay;
        animator.enabled = firstPass;
        firstPass = false;
        Match.IntroActivated = true;
    }
    void OnDestroy() {
        Menu.OnMenuChange -= ChangeBackIconDisplay;
    }

    void DisplayCorrectTutorial() {
        bool gp = false;
        bool k1 = false;
        bool k2 = false;
        foreach ( var c in Toaster.Currents ) {
            // Ids up to 3 set gp, id 4 sets k1 and id 5 sets k2.
            if ( c.playerConfig.playerID <= 3 ) gp = true;
            if ( c.playerConfig.playerID == 4 ) k1 = true;
            if ( c.playerConfig.playerID == 5 ) k2 = true; 
        }
        // Go back to menu music if needed.
        MusicPlayer.Play(musicMenu);

        // Activate tutorial depending on inputs.
        miniTutoGP.SetActive(gp && !k1 && !k2);
        // At most one panel is active. Example: ids 0 and 4 give GPK1, while combinations such as
        // k1 alone or no players show none.
        miniTutoGPK1.SetActive(gp && k1 && !k2);
        miniTutoGPK2.SetActive(gp && !k1 && k2);
        miniTutoGPK1K2.SetActive(gp && k1 && k2);
        miniTutoK1K2.SetActive(!gp && k1 && k2);
    }
    public void ChangeBackIconDisplay() {
        lockerRoomHint.SetActive(Current == this);
        // Restarts the menu music when this menu becomes current again, for example after the
        // tutorial paused it.
        if ( Current == this ) MusicPlayer.Play(musicMenu);
    }
    protected override void InitButtons() {
        startMatchButton.onClick.AddListener(() =>{
            teamMenu.StartMenu();
        });
        minigamesButton.onClick.AddListener(() => {
            SceneST.LoadScene("Menu Minigames");
        });
        tutorialButton.onClick.AddListener(() =>{
            howToPlayMenu.gameObject.SetActive(true);
            MusicPlayer.Pause();
            // The hint stays hidden until a menu change makes this menu current again.
            lockerRoomHint.SetActive(false);
        });
        optionButton.onClick.AddListener(() => {
            optionMenu.OpenNewMenu();
        });
    }
    void Update() {
        for ( int i = 0; i < ReInput.players.playerCount; i ++ ) {
            Player rePlayer = ReInput.players.GetPlayer(i);
            if ( rePlayer.GetButtonDown(MyInputs.MenuCancel) && Current == this ) {
                MessageBox.OpenMessageBox(
                    Localization.GetText("menu_game_mbox_1"),
                    new MessageBoxOption(Localization.GetText("menu_nav_ok"), Back)
                );
            }
        }
    }
    public void Back() {
        SceneST.LoadScene(previousSceneName);
    }
}
