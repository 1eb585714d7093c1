/*
 * Reports a time scale of 0 to TimeScaleManager while the Steam overlay is open, and 1 once it
 * closes. The overlay callback is created only if Steam has initialized.
 */
using UnityEngine;
using Steamworks;

public class PauseOnSteamOverlay : MonoBehaviour, ITimeScaleEffector
{
    /// <summary>
    /// Values are rounded, so 0.4 stores 0 and 0.6 stores 1.
    /// </summary>
    public float TimeScale { get { return timeScale; } set { timeScale = Mathf.RoundToInt(value); } }
    int timeScale = 1;

    void Start()
    {
        TimeScaleManager.RegisterEffector(this);

        if (SteamManager.Initialized)
        {
            GameOverlayActivated = Callback<GameOverlayActivated_t>.Create(OnGameOverlayActivated);
        }
    }

    void OnEnable()
    {
        TimeScaleManager.RegisterEffector(this);
    }

    void OnDisable()
    {
        TimeScaleManager.UnregisterEffector(this);
    }

    protected Callback<GameOverlayActivated_t> GameOverlayActivated;

    void OnGameOverlayActivated(GameOverlayActivated_t pCallback)
    {
        if (pCallback.m_bActive != 0)
        {
            timeScale = 0;
        }
        else
        {
            timeScale = 1;
        }
    }
}
