/*
 * Subscribes to Reseter's save and reset events from Awake to OnDestroy; on each one it scans the
 * scene for ResetableObjects and saves or restores only those in Manual mode.
 */
using UnityEngine;

namespace Resetables
{
    /// <summary>
    /// Saves and resets the resetables in Manual mode when the match raises Reseter's events.
    /// </summary>
    public class ObjectResetManager : MonoBehaviour
    {
        void Awake()
        {
            Reseter.SaveStates += SaveStates;
            Reseter.ResetStates += ResetStates;
        }

        void OnDestroy()
        {
            Reseter.SaveStates -= SaveStates;
            Reseter.ResetStates -= ResetStates;
        }

        void SaveStates()
        {
            // The scene is searched on every event, so resetables created after Awake are included
            // too.
            foreach (ResetableObject r in FindObjectsOfType<ResetableObject>())
                if (r.mode == ResetableMode.Manual) r.SaveState();
        }

        void ResetStates()
        {
            foreach (ResetableObject r in FindObjectsOfType<ResetableObject>())
                if (r.mode == ResetableMode.Manual) r.ResetState();
        }
    }
}
