/*
 * Ice rink match variant that swaps the field to iceMat, registers itself as a slot-release action
 * on each current toaster and runs a wind cycle. Releasing a slot shoves that toaster sideways.
 * Each Match.FireBall starts a wait of random length. When the wait ends, StartBlowing flips the
 * side and draws a duration and force; FixedUpdate then pushes each Map physics object along x and
 * Update drives the snow particles. After the gust the cycle returns to waiting, and StopVariant
 * removes the registrations, restores the material and turns both phases off.
 */
using System.Collections.Generic;
using UnityEngine;

public class MatchVariantIceRink : MatchVariant, ISlotReleaseAction {

    #region Variables

    [Header("Wind")]
    public AnimationCurve acceleration;

    private Side windDirection;
    /// <summary>
    /// The wind side is random for the first gust of each match, then alternates.
    /// </summary>
    private bool firstTime = true;

    public MinMax windForce;
    /// <summary>
    /// Signed acceleration of the gust, negative for Side.Left.
    /// </summary>
    private float currentWindForce;
    /// <summary>
    /// Runs from 0 to 1 across a gust and feeds both acceleration curves.
    /// </summary>
    private float windProgress;

    public MinMax windDuration;
    private float currentWindDuration;

    public MinMax waitDuration;    // Between two wind
    private float waitProgress;
    private float currentWaitDuration;

    private bool waiting;
    private bool blowing;
    #endregion

    #region Animator

    [Header("Animation")]
    public Animator windAnimator;
    public AnimationClip windAnimation;

    #endregion

    #region Ice Mat

    [Header("FloorMat")]
    public Material iceMat;

    private Material defaultMat;

    #endregion

    #region Graphic Part

    [Header("GraphicPart")]

    public Animator animIntro;

    public Transform terrain;
    public List<ScaleAllAxes> scaleAllAxes;

    #endregion

    #region SnowParticle

    [Header("ParticleSystem")]
    public ParticleSystem snowParticle;

    ParticleSystem.VelocityOverLifetimeModule snowParticleVelocity;
    ParticleSystem.EmissionModule snowParticleEmission;

    [Space]

    public float defaultVelocityX;
    public float defaultSpeedModifier;
    public float defaultRateOverTime;

    [Space]

    public AnimationCurve accelerationSnow;

    public float windRightVelocityX;
    public float windSpeedModifier;
    public float windRateOverTime;

    #endregion

    [Header("WindEvent")]
    public UnityEngine.Events.UnityAction OnWindLeft;
    public UnityEngine.Events.UnityAction OnWindRight;

    #region Starting and Finishing Wind Variant

    public override void StartVariant()
    {
        base.StartVariant();

        // The ground collider is only toggled when a map is loaded.
        if (Map.Current != null)
        {
            MatchTerrain.Current.groundCollider.enabled = false;
        }

            for (int i = 0; i < Toaster.Currents.Count; i++)
        {
            // UpdateInterfaces follows every add to or remove from slotReleaseActions.
            Toaster.Currents[i].slotReleaseActions.Add(this);
            Toaster.Currents[i].UpdateInterfaces();
        }

        // Particle module structs act on snowParticle itself, so setting their fields changes the
        // live system.
        snowParticleVelocity = snowParticle.velocityOverLifetime;
        snowParticleEmission = snowParticle.emission;

        // firstTime is set false here and not set back in StopVariant, so a later StartVariant
        // keeps the direction left by the previous run.
        if (firstTime)
        {
            // StartBlowing flips the side before each gust, so the first gust blows opposite to
            // this random pick.
            windDirection = SideExt.RandomSide();
            firstTime = false;
        }

        blowing = false;
        waiting = false;

        snowParticleVelocity.x = defaultVelocityX;
        snowParticleEmission.rateOverTime = defaultRateOverTime;

        snowParticleVelocity.speedModifierMultiplier = defaultSpeedModifier;

        Match.FireBall += StartWaiting;

        defaultMat = MatchTerrain.FieldMaterial;
        MatchTerrain.FieldMaterial = iceMat;

        animIntro.Play("StartFrozen");
    }

    public override void StopVariant()
    {
        animIntro.Play("Stopped");
        base.StopVariant();

        foreach(ScaleAllAxes sc in scaleAllAxes)
        {
            sc.scale = 0f;
        }

        // The terrain goes to local y -10, keeping its world x and z.
        terrain.localPosition = new Vector3(terrain.position.x, -10f, terrain.position.z);

        if (Map.Current != null)
        {
            MatchTerrain.Current.groundCollider.enabled = true;
        }

        for (int i = 0; i < Toaster.Currents.Count; i++)
        {
            Toaster.Currents[i].slotReleaseActions.Remove(this);
            Toaster.Currents[i].UpdateInterfaces();
        }

        blowing = false;
        waiting = false;

        MatchTerrain.FieldMaterial = defaultMat;
        Match.FireBall -= StartWaiting;
    }

    #endregion

    #region Wind
    public void OnSlotRelease(ToasterSlotButton slotButton, float force)
    {
        SideForce(slotButton, force);
    }

    public void SideForce(ToasterSlotButton button, float force)
    {
        int dir = button.slotSide == Side.Left ? -1 : 1;

        // Example: force 1.5 on the left slot adds -3 to the toaster's x velocity.
        button.toaster.rb2d.velocity += new Vector2(dir * 2 * force, 0f);
    }

    void StartWaiting()
    {
        blowing = false;
        waiting = true;

        waitProgress = 0f;

        currentWaitDuration = waitDuration.GetRandomValue();
    }

    void StartBlowing()
    {
        blowing = true;
        waiting = false;

        windProgress = 0f;

        currentWindDuration = windDuration.GetRandomValue();
        currentWindForce = windForce.GetRandomValue();

        windDirection = windDirection.Opposite();

        // Side.Left blows toward negative x; Side.Right blows toward positive x.
        currentWindForce *= windDirection == Side.Left ? -1 : 1;

        // Gives "LeftSide" or "RightSide", the same triggers WindLeftTrail and WindRightTrail set.
        windAnimator.SetTrigger(windDirection.ToString() + "Side");
    }

    void Update()
    {
        if (waiting)
        {
            // While waiting, snow speed eases back by 0.05 per frame, for example from 3 down to 1
            // in 40 frames.
            if (snowParticleVelocity.speedModifierMultiplier > defaultSpeedModifier)
            {
                snowParticleVelocity.speedModifierMultiplier -= 0.05f;
            }        

            snowParticleVelocity.x = defaultVelocityX;
            snowParticleEmission.rateOverTime = defaultRateOverTime;

            // With currentWaitDuration 4, progress reaches 1 after 4 s.
            waitProgress += Time.deltaTime * 1f / currentWaitDuration;

            if(waitProgress >= 1f)
            {
                StartBlowing();
            }
        }

        if (blowing)
        {
            // During a replay the gust neither updates the snow nor advances, so it resumes where
            // it stopped.
            if(ReplayMaster.Replaying)
            {
                return;
            }

            Blow(windDirection, windProgress);

            // The check comes before the increment, so Blow still runs once with progress at or
            // past 1 before waiting resumes.
            if(windProgress >= 1f)
            {
                StartWaiting();
            }
            
            windProgress += 1f/currentWindDuration*Time.deltaTime;
        }
    }

    void WindLeftTrail()
    {
        windAnimator.SetTrigger("LeftSide");
    }

    void WindRightTrail()
    {
        windAnimator.SetTrigger("RightSide");
    }

    public void Blow(Side side, float _windProgress)
    {
        snowParticleVelocity.speedModifierMultiplier = windSpeedModifier;

        int dir = side == Side.Left ? -1 : 1;

        // Example: the x velocity is dir times windRightVelocityX times the accelerationSnow value
        // at the current progress.
        snowParticleVelocity.x = dir * windRightVelocityX * accelerationSnow.Evaluate(_windProgress);
        snowParticleEmission.rateOverTime = windRateOverTime;
    }

    private void FixedUpdate()
    {
        if (blowing)
        {
            for (int i = 0; i < Map.PhysicsObjects.Count; i++)
            {
                // Adds currentWindForce times the curve value per second; force -4 at curve 0.5
                // takes 2 off the x velocity each second.
                Map.PhysicsObjects[i].velocity += Vector2.right * currentWindForce * acceleration.Evaluate(windProgress) * Time.fixedDeltaTime;
            }
        }
    }
    #endregion
}
