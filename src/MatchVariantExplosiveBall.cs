/*
 * Both starting and stopping the variant hide the LED screen and bomb ball at once, so each run
 * opens and closes with neither shown.
 */
using UnityEngine;

public class MatchVariantExplosiveBall : MatchVariant {
    
    [Header("Explosive Ball")]

    public BombBall bombBall;

    public float waitForEnable;

    public AnimatorHideable ledScreen;

    public override void StartVariant()
    {
        base.StartVariant();

        ledScreen.HideInstant();
        bombBall.HideInstant();
    }

    public override void StopVariant()
    {
        base.StopVariant();

        ledScreen.HideInstant();
        bombBall.HideInstant();
    }
}
