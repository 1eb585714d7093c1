/*
 * A Ball that plays pong. ServeBall hides the ball, puts it back where it was at Awake and runs a
 * serve animation that blinks it three times with sounds, then pushes it off in a random
 * direction. After the push, Update ramps the speed up from startSpeed over four seconds. On every
 * bounce the velocity is bent toward the magnet on the side the ball is heading to, and once the
 * ramp is over its magnitude is clamped to the speed range. A goal raises OnGoal, which emits
 * explosion particles, and then the ball is hidden.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using RenroVexFramework.Physics;
using APPack;

public class PongBall : Ball
{
    [Header("Pong Ball Options")]
    public float startSpeed = 2f;
    /// <summary>
    /// True while the launch ramp runs; AdjustBounce clamps the speed only after it turns false.
    /// </summary>
    bool accelerating = true;
    /// <summary>
    /// Ramp position from 0 to 1. StartPush resets it to 0, and Update adds a quarter of deltaTime
    /// each frame, so the ramp lasts four seconds.
    /// </summary>
    float startProgress;
    public MinMax speed = new MinMax(8, 14);
    public MinMax startAngle = new MinMax(-57.23f, -23.18f);
    public ParticleSystem trailParticles;
    public ParticleSystem explosionParticles;

    public UnityEngine.Events.UnityAction OnServeAnimation;

    Side launchSide;
    public bool debug;

    public PongBallSFX sfx;

    [Header("Pong Ball Magnets")]
    public Transform leftMagnet;
    public Transform rightMagnet;
    /// <summary>
    /// The world position at Awake, where every serve puts the ball back.
    /// </summary>
    Vector3 startPos;

    protected override void OnEnable()
    {
        base.OnEnable();
        OnGoal += Explode;
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        OnGoal -= Explode;
    }

    protected override void Awake()
    {
        base.Awake();

        startPos = transform.position;

        // Registered once in Awake and never removed, unlike the OnGoal handler, which follows
        // enable and disable.
        BounceModifications += AdjustBounce;
    }

    void Update()
    {
        if (!accelerating)
            return;

        startProgress += Time.deltaTime * 0.25f;
        if (startProgress >= 1)
        {
            startProgress = 1;
            accelerating = false;
        }
        // Only the magnitude is set, and the direction from physics is kept. Halfway through the
        // ramp the speed is midway between startSpeed and speed.Lerp(0.15f).
        rb2d.velocity = rb2d.velocity.SetMagnitude(Mathf.Lerp(startSpeed, speed.Lerp(0.15f), startProgress));

    }


    protected void AdjustBounce(Collision2D collision2D)
    {
        // A negative X velocity picks leftMagnet and any other picks rightMagnet, so the ball is
        // steered toward the side it is already moving to.
        Vector2 deflectTarget = rb2d.velocity.x < 0f ? leftMagnet.position : rightMagnet.position;
        rb2d.DeflectTowardPoint(deflectTarget, 0.4f);

        // The clamp is skipped during the ramp, so the speed limits do not override the gradually
        // rising speed.
        if (!accelerating)
        {
            rb2d.ClampVelocityMagnitude(speed);
        }
    }

    protected override void OnGoalCollide()
    {
        OnGoal.Raise();
        Hide();
    }

    public void Explode()
    {
        explosionParticles.Emit(12);
    }

    public void ServeBall()
    {
        Hide();
        trailParticles.Stop(false);
        transform.position = startPos;
        trailParticles.Play(false);
        StartCoroutine(ServeAppearAnimation());
    }

    IEnumerator ServeAppearAnimation()
    {
        // The serve takes 4.8 seconds before StartPush: a 3 second wait, four 0.3 second blink
        // steps, then 0.6 seconds more.
        yield return new WaitForSeconds(3f);
        trailParticles.Clear(false);

        OnServeAnimation.Raise();

        Show();

        sfx.PlayServeAnimationSound();
        // The visual turns on and off every 0.3 seconds, with a serve sound each of the three
        // times it appears.
        visual.SetActive(true);
        yield return new WaitForSeconds(0.3f);
        visual.SetActive(false);
        yield return new WaitForSeconds(0.3f);

        sfx.PlayServeAnimationSound();
        visual.SetActive(true);
        yield return new WaitForSeconds(0.3f);
        visual.SetActive(false);
        yield return new WaitForSeconds(0.3f);

        sfx.PlayServeAnimationSound();
        visual.SetActive(true);

       
        ResetAndAppear();
        yield return new WaitForSeconds(0.6f);
        StartPush();
    }

    public void StartPush()
    {
        // Starts the ball at startSpeed in a random direction and restarts the ramp that Update
        // runs.
        rb2d.velocity = RandomStartDirection() * startSpeed;

        startProgress = 0;

        accelerating = true;
    }

    public override void Hide()
    {
        base.Hide();
        trailParticles.Stop(false);
    }

    public override void Show()
    {
        base.Show();
        trailParticles.Play(true);
    }

    private Vector2 RandomStartDirection()
    {
        // The angle is drawn from startAngle (-57.23 to -23.18 by default). A coin flip then
        // mirrors its X, so the serve can go to either side at the same range of slopes.
        Vector2 baseVector = Vector2Ext.DegToVector2(startAngle.GetRandomValue());

        if (RandomExt.Bool())
        {
            baseVector = baseVector.InvertX();
        }

        return baseVector.normalized;
    }
}
