/*
 * Extends BallLauncherButton with one call that starts the linked AiguilleManager's tween.
 */
using UnityEngine;

public class FlyingGaugeButtonLauncher : BallLauncherButton
{
    [Header("AiguilleManager")]
    public AiguilleManager aiguilleManager;

    public void StartAiguilleMove()
    {
        aiguilleManager.StartTween();
    }
}
