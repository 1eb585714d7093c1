/*
 * Scales the ball's fire trail with its speed. Speed is mapped into megaBounceVelocityRange and
 * cut into a fixed number of increments. Each increment picks a precomputed particle start size
 * and rate-over-distance multiplier from TrailParticlesIncrements, and the particle system is
 * updated only when the increment changes. In test mode speed is ignored and testedIncrement is
 * applied instead, with the table rebuilt every physics step so inspector edits show up at once.
 */
using UnityEngine;
using UnityEngine.Playables;

public class BallFireTrail : MonoBehaviour
{
    public BouncyBall ball;

    [Header("Particle System")]
    public ParticleSystem trail;
    ParticleSystem.MainModule trailMain;
    ParticleSystem.EmissionModule trailEmission;
    public MinMax particlesSize;

    public MinMax emissionRate;

    [Header("Particle System Evolution")]
    public int increments = 5;
    /// <summary>
    /// -1 matches no real increment, so the first check always applies a setting.
    /// </summary>
    int lastInc = -1;

    [Header("Team Colors")]
    PlayerTeam lastTeamTouchedSaved;

    TrailParticlesIncrements settings = new TrailParticlesIncrements();

    float currForce;

    [Header("Test")]
    public bool test;
    public int testedIncrement;
    public PlayerTeam testedTeam;
    void Start()
    {
        trailMain = trail.main;
        trailEmission = trail.emission;

        settings.SetIncrements(increments, particlesSize, emissionRate);

        // Until an increment is applied, the trail is invisible: start size is 0 and the rate
        // multiplier is 0.
        trailMain.startSize = new ParticleSystem.MinMaxCurve(0);
        trailEmission.rateOverDistance = new ParticleSystem.MinMaxCurve(1);
        trailEmission.rateOverDistanceMultiplier = 0;

        if (test)
        {
            SetCurrSetting(testedIncrement);
            lastInc = testedIncrement;
        }
    }
    void FixedUpdate()
    {
        if (test)
        {
            settings.SetIncrements(increments, particlesSize, emissionRate);
            // Keeps the tested index inside the table, from 0 to increments - 1.
            testedIncrement = Mathf.Clamp(testedIncrement, 0, increments - 1);
            if (lastInc != testedIncrement)
            {
                SetCurrSetting(testedIncrement);
                lastInc = testedIncrement;
            }
            return;
        }

        CheckVelocity();
    }

    void CheckVelocity()
    {
        float ballVel = ball.rb2d.velocity.magnitude;

        currForce = ball.megaBounceVelocityRange.InverseLerp(ballVel);
        // Clamped below 1 so that the floor stays within 0 to increments - 1. With 5 increments,
        // full speed gives 0.99 * 5, which floors to index 4 rather than 5.
        currForce = Mathf.Clamp(currForce, 0, 0.99f);

        int inc = Mathf.FloorToInt(currForce * increments);

        if (lastInc != inc)
        {
            lastInc = inc;
            SetCurrSetting(inc);
        }
    }
    public void SetCurrSetting(int index)
    {
        trailMain.startSize = settings.GetSize(index);
        trailEmission.rateOverDistanceMultiplier = settings.GetRate(index);
    }
}

/// <summary>
/// A lookup table that spreads particle sizes and emission rates evenly from their min to their max
/// across incrementsNumber steps.
/// </summary>
public class TrailParticlesIncrements
{
    public int incrementsNumber = 5;

    MinMax particlesSize;
    MinMax emissionRate;
    ParticleSystem.MinMaxCurve[] sizeCurves;
    float[] rateCurves;

    public TrailParticlesIncrements() { }

    public void SetIncrements(int _incrementNumber, MinMax _particleSizes, MinMax _emissionRate)
    {
        incrementsNumber = _incrementNumber;
        this.particlesSize = _particleSizes;
        this.emissionRate = _emissionRate;

        sizeCurves = new ParticleSystem.MinMaxCurve[incrementsNumber];
        rateCurves = new float[incrementsNumber];

        float lerp = 0;
        for (int i = 0; i < incrementsNumber; i++)
        {
            // The steps are spread evenly from 0 to 1. With 5 increments the lerp values are 0,
            // 0.25, 0.5, 0.75 and 1. With a single increment this computes 0 / 0 and gives NaN.
            lerp = i * 1f / ((incrementsNumber - 1) * 1f);
            // Each size is a random range from 0 up to the lerped maximum.
            sizeCurves[i] = new ParticleSystem.MinMaxCurve(0, this.particlesSize.Lerp(lerp));
            rateCurves[i] = this.emissionRate.Lerp(lerp);
        }
    }

    public ParticleSystem.MinMaxCurve GetSize(int _index) => sizeCurves.GetItemClamped(_index);
    public float GetRate(int _index) => rateCurves.GetItemClamped(_index);
}
