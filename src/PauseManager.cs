/*
 * Pauses and resumes play through a static Paused flag, which TimeScale reports to
 * TimeScaleManager as 0 or 1. Each state change opens or closes the pause menu and moves the
 * mixer's low-pass filter. Pause input toggles the state unless a blocker reports blocked or a
 * replay is running, and an unplugged player forces a pause with a message.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

public class PauseManager : MonoBehaviour, ITimeScaleEffector {
    public static bool Paused = false;
    public static List<IPauseBlocker> blockers = new List<IPauseBlocker>();

    public PauseMenu pauseMenu;
    public AudioMixer mixer;

    /// <summary>
    /// Values below 0.5 pause, so 0.3 pauses and 0.7 resumes. Only the flag changes; the menu and
    /// the mixer are left as they are.
    /// </summary>
    public float TimeScale { get { return Paused ? 0 : 1; } set { Paused = value < 0.5f; } }

    //= START STUFF =//
    void Start() {
        TimeScale = 1;
        TimeScaleManager.RegisterEffector(this);

        SetPausedState(false);
    }

    private void OnEnable() {
        RewiredHandler.current.OnActivePlayerUnplugged += OnPlayerUnplugged;
    }

    private void OnDisable() {
        RewiredHandler.current.OnActivePlayerUnplugged -= OnPlayerUnplugged;
    }

    void OnDestroy() {
        TimeScaleManager.UnregisterEffector(this);
        // Returns the filter to 22000 so it is not left at the paused value of 200 once this
        // object is gone.
        mixer.SetFloat("PauseLowPass", 22000);
    }

    void Update() {
        GetInputs();
    }

    //= Custom Blockers =//
    public static void AddPauseBlocker(IPauseBlocker blocker)
    {
        // Duplicates are ignored, so a single RemovePauseBlocker call undoes any number of adds.
        if (!blockers.Contains(blocker))
        {
            blockers.Add(blocker);
        }
    }
    public static void RemovePauseBlocker(IPauseBlocker blocker)
    {
        blockers.Remove(blocker);
    }

    public void OnPlayerUnplugged(int index)
    {
        SetPausedState(true);
        pauseMenu.DisplayUnplugMessage(index);
    }

    //= State =//
    public void SetPausedState(bool _paused) {
        Paused = _paused;
        if(Paused) {
            pauseMenu.OpenNewMenu();
            mixer.SetFloat("PauseLowPass", 200);
        } else {
            pauseMenu.CloseMenu();
            mixer.SetFloat("PauseLowPass", 22000);
        }
    }

    public void TogglePause() {
        SetPausedState(!Paused);
    }


    //= Methods =//
    private void GetInputs() {
        foreach (IPauseBlocker pb in blockers)
        {
            // One blocking entry stops all pause input for this frame. Null entries are skipped.
            if (pb != null && pb.PauseBlocked)  return;
        }

        for (int i = 0; i < Rewired.ReInput.players.playerCount; i++) {
            if (Rewired.ReInput.players.GetPlayer(i).GetButtonDown(MyInputs.MenuPause) && !ReplayMaster.Replaying) {
                // Pause input is ignored while another menu is current. If two players press in
                // the same frame, each press toggles, so the state flips back.
                if(Menu.Current == pauseMenu || Menu.Current == null)
                    TogglePause();
            }
        }
    }
}
