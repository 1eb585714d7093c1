/*
 * Plays bounce and turbo sounds for a BouncyBall. Every collision plays a bounce clip whose volume
 * grows with speed within velocityRange and drops when bounces follow each other quickly. Turbo
 * bounces play a fuse clip scaled by how far the speed is into megaBounceVelocityRange.
 */
using UnityEngine;
public class BallSFX : MonoBehaviour
{
    public BouncyBall ball;
    Rigidbody2D rb2d;

    [Header("Basic Bounce")]
    public AudioSource bounceSource;
    public AudioClipSet bounceClips;

    public MinMax volumeRange;
    public MinMax velocityRange;

    public float recoveryTime;
    public float minRecoveryVolume;

    float lastBounceTime;

    [Header("Ball Fire Trail")]
    public AudioClipSet fuseClips;
    float lastMagnitude;
    void OnEnable()
    {
        ball.OnTurboBounce += OnTurboBounce;
    }
    void OnDisable()
    {
        ball.OnTurboBounce -= OnTurboBounce;
    }

    void Awake()
    {
        ball = gameObject.GrabComponentIfNull(ball);
        rb2d = gameObject.GrabComponentIfNull(rb2d);
    }


    public void OnTurboBounce()
    {
        float perc = Mathf.InverseLerp(ball.megaBounceVelocityRange.min, ball.megaBounceVelocityRange.max, ball.rb2d.velocity.magnitude);
        perc = Mathf.Clamp01(perc);
        bounceSource.PlayOneShotFromSet(fuseClips, perc);
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        PlayBounceSound();
    }

    public void PlayBounceSound()
    {
        float dif = Time.time - lastBounceTime;
        if (bounceClips.HasClip())
        {
            float lerpVolume = volumeRange.Lerp(velocityRange.InverseLerp(rb2d.velocity.magnitude));
            // With recoveryTime 0.5 and minRecoveryVolume 0.2, a bounce 0.25 s after the last
            // gives a ratio of 0.5 and a factor of (0.5 - 0.2) / 0.8 = 0.375. A ratio of 0.2 or
            // less mutes the bounce, and 0.5 s or more gives full volume.
            float recoveryVolume = Mathf.Clamp01(Mathf.InverseLerp(minRecoveryVolume, 1, dif / recoveryTime));
            bounceSource.PlayOneShotFromSet(bounceClips, lerpVolume * recoveryVolume);
        }

        // Updated even when no clip is available, so silent hits still restart the recovery.
        lastBounceTime = Time.time;
    }
}
