/*
 * Launches one ball per enable toward the left or right, then winds the launcher down. Update
 * turns a set fireLeft or fireRight flag into an angle and raises Match.FireBall. Fire is
 * subscribed to that event while the component is enabled, so the raise starts FireTimer.
 * FireTimer waits fireDelay, launches the ball and raises OnFireFeedback, which reaches
 * FireFeedback through the OnEnable subscription. It then waits disappearTimer, plays the stop
 * animation for the side stored on the match variant and switches off every button light.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class BallLauncherWallToastsCenter : MonoBehaviour
{
    [Header("Ref")]
    public MatchVariantWallToastsCenter matchVariant;
    public Animation anim;

    [Header("Fire")]
    public bool fireLeft;
    public bool fireRight;
    [Space]
    public float launchForce;
    public float fireDelay;
    public float disappearTimer = 0.5f;
    /// <summary>
    /// Latch set on the first fire so later frames with a flag still set do nothing; only OnEnable
    /// clears it.
    /// </summary>
    private bool alreadyDo;
    public UnityAction OnFireFeedback;

    [Header("Feedback")]
    public UnityAction OnFire;
    public SquashAndStretch squashStretch;
    public ParticleSystem smokeParticles;
    public ButtonLightSwitch[] buttonLightSwitches;
    public BallLauncherSFX sfx;
    
    [Header("Angle")]
    public Transform ballAnchor;
    float angle;
    Vector2 velocity;
    
    void OnEnable()
    {
        Match.FireBall += Fire;
        OnFireFeedback += FireFeedback;
        // HideBalls stops coroutines first, so a FireTimer left pending from before the component
        // was disabled cannot launch or animate.
        HideBalls();
        fireLeft = false;
        fireRight = false;
        alreadyDo = false;
    }

    void OnDisable()
    {
        Match.FireBall -= Fire;
        OnFireFeedback -= FireFeedback;
    }

    public virtual void HideBalls()
    {
        StopAllCoroutines();
        for (int i = 0; i < Ball.Active.Count; i++)
        {
            Ball.Active[i].HideInstant();
        }
    }

    void Update()
    {
        // Right is checked first and both branches set the latch, so when both flags are set only
        // the right side fires.
        if (fireRight && !alreadyDo)
        {
            alreadyDo = true;
            FireRight();    
        }
         
        if (fireLeft && !alreadyDo)
        {
            alreadyDo = true;
            FireLeft();
        }
    }

    public void FireLeft()
    {
        // Degrees for Vector2Ext.DegToVector2; LaunchBall reads it only after fireDelay, not when
        // the event is raised.
        angle = -40;
        EventExt.Raise(Match.FireBall);
    }

    public void FireRight()
    {
        angle = -140;
        EventExt.Raise(Match.FireBall);
    }

    public void Fire()
    {
        StartCoroutine(FireTimer());
    }

    IEnumerator FireTimer()
    {
        yield return new WaitForSeconds(fireDelay);
        
        LaunchBall();
        EventExt.Raise(OnFireFeedback);
        yield return new WaitForSeconds(disappearTimer);

        sfx.PlayDisappear();
        if (matchVariant.left)
        {
            anim.Play("StopVariantLeft");
        }
        else if (matchVariant.right)
        {
            anim.Play("StopVariantRight");
        }

        for (int i = 0; i < buttonLightSwitches.Length; i++)
        {
            buttonLightSwitches[i].PutOff();
        }
    }

    public virtual void LaunchBall()
    {
        velocity = Vector2Ext.DegToVector2(angle) * launchForce;
        var ball = Ball.GetActiveBall(true);
        ball.LaunchBall(ballAnchor, velocity);
    }

    public void FireFeedback()
    {
        EventExt.Raise(OnFire);
        squashStretch.StartSquashAnim();
        smokeParticles.Emit(5);
        sfx.PlayFireBall();
    }
}
