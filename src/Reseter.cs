/*
 * Clears static match state (balls, toasts, the fire ball) and re-allows burning whenever a scene
 * change enters or leaves "Classic Match". ResetStates and SaveStates are static delegates that
 * other code can hook.
 */
using UnityEngine;
using UnityEngine.Events;

public static class Reseter
{
    public static UnityAction ResetStates;
    public static UnityAction SaveStates;

    public static void BeforeSceneChange(string prev, string next)
    {
        // The exact scene name must match, and a transition touching it from either side triggers
        // the reset.
        if (prev == "Classic Match" || next == "Classic Match")
        {
            Ball.Active.Clear();
            Ball.Shown.Clear();
            Toast.Active.Clear();
            Toast.AbandonnedToasts.Clear();
            Match.FireBall = null;
            Toast.CanBurn = true;
        }
    }
}
