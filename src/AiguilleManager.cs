/*
 * Rotates this transform and sets pressureBallLauncher's launch force from the same ping-pong
 * tween. Update advances the tween, reshapes its progress through the acceleration curve, and
 * turns the result into both a force from the force range and a rotation across three angles.
 * StartTween sets the motion going, and each Match.FireBall event pauses the tween.
 */
using UnityEngine;
using APPack;
using DG.Tweening;

public class AiguilleManager : MonoBehaviour
{
    TweenProgress tween = new TweenProgress(1, ProgressDirection.Up, ProgressPlayMode.PingPong);

    public AnimationCurve acceleration;
    public float duration;
    private float progress;

    public MinMax force;

    [Space]
    public float minAngle;
    public float midAngle;
    public float maxAngle;
    Quaternion minRotation;
    Quaternion midRotation;
    Quaternion maxRotation;

    [Space]
    public BallLauncher pressureBallLauncher;



    private void OnEnable()
    {
        Match.FireBall += PauseTween;
    }

    private void OnDisable()
    {
        Match.FireBall -= PauseTween;
    }

    private void Start()
    {
        // Only the Z angle comes from the inspector. X and Y are taken from the transform's local
        // angles at Start, so the object must already be placed when these three rotations are
        // built.
        minRotation = Quaternion.Euler(transform.localEulerAngles.x, transform.localEulerAngles.y, minAngle);
        midRotation = Quaternion.Euler(transform.localEulerAngles.x, transform.localEulerAngles.y, midAngle);
        maxRotation = Quaternion.Euler(transform.localEulerAngles.x, transform.localEulerAngles.y, maxAngle);
        tween.SetDuration(duration);
    }

    public void StartTween()
    {
        tween.StartTween();
    }

    private void Update()
    {

        tween.UpdateTween();
        progress = acceleration.Evaluate(tween.Progress);
        
        // The force is written every frame, even while the tween is paused, so the launcher always
        // holds the value for the current progress.
        pressureBallLauncher.launchForce = force.Lerp(progress);

        // The progress is split into two halves so that midAngle is reached exactly at 0.5. For
        // example, 0.25 gives t = 0.5 between min and mid, and 0.75 gives t = 0.5 between mid and
        // max. Quaternion.Lerp clamps t, so curve values outside 0 to 1 stop at the end rotations.
        if (progress <= 0.5f)
        {
            transform.rotation = Quaternion.Lerp(minRotation, midRotation, progress*2);
        }
        else
        {
            transform.rotation = Quaternion.Lerp(midRotation, maxRotation, (progress*2)-1f);
        }
    }

    public void PauseTween()
    {
        tween.PauseTween();
    }
}
