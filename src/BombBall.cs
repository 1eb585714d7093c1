/*
 * A bouncing bomb that runs a fuse after each launch. StartCountdown is hooked to OnLaunch and
 * sets countdown to delay. Update lowers the countdown while the ball is shown, and at zero
 * ExplodeTimer freezes the ball, calls Explosion, then relaunches it at half its old speed.
 * Explosion damages and pushes each collider in range, then asks ToasterLife for the match
 * outcome; a win or draw stops the pending coroutines and starts WinTimer or DrawTimer instead.
 * The counting and isIdle flags gate the fuse and the one-time switch to the Countdown animation.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

public class BombBall : BouncyBall
{
    /// <summary>
    /// Velocity saved when the fuse runs out; it is halved and reapplied when the ball restarts.
    /// </summary>
    private Vector3 startVelocity;
    
    public GameObject graphicPart;
    
    [Header("Feedback")]
    public ParticleSystem[] particles;
    
    public Light explodeLight;
    public ExplosiveBallSFX SFX;
    
    public Animator anim;
    
    public AnimatorHideable drawLEDScreen;
    
    // Explosion variables
    [Header("Explosion")]
    public float delay = 6f;
    public float explosionDistance = 5f;
    public float explodeForce;
    /// <summary>
    /// Seconds left on the fuse, counting down from delay.
    /// </summary>
    private float countdown;
    
    private bool counting = true;
    /// <summary>
    /// True until the Countdown animation has been started for the current fuse.
    /// </summary>
    private bool isIdle = true;
    
    public UnityAction OnExplode;

    /// <summary>
    /// Reused overlap buffer, so one explosion handles at most 32 colliders.
    /// </summary>
    private Collider2D[] hitBuffer = new Collider2D[32];

    protected override void Awake()
    {
        base.Awake();

        // Each launch relights the fuse; the handler is removed in OnDestroy.
        OnLaunch += StartCountdown;
    }

    private void OnDestroy()
    {
        OnLaunch -= StartCountdown;
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        explodeLight.enabled = false;
        rb2d.constraints = RigidbodyConstraints2D.None;
    }

    protected override void OnDisable()
    {
        base.OnDisable();

        // Leaves the body dynamic, still and at the origin, so the next enable starts from a known
        // state.
        rb2d.bodyType = RigidbodyType2D.Dynamic;
        rb2d.velocity = Vector2.zero;
        rb2d.position = Vector2.zero;
    }

    public override void Hide()
    {
        // Only a dynamic body has its velocity cleared before hiding.
        if (rb2d.bodyType == RigidbodyType2D.Dynamic)
        {
            rb2d.velocity = Vector2.zero;
        }

        base.Hide();
        graphicPart.SetActive(false);
        anim.enabled = false;
    }

    public override void Show()
    {
        base.Show();

        rb2d.constraints = RigidbodyConstraints2D.None;
    }

    // Update is called once per frame
    void Update()
    {
        // The fuse advances only while the ball is shown.
        if (!hidden)
        {
            UpdateCountdown();
        }

        // Keeps the animator off whenever the graphics are inactive, for example after Hide.
        if(!graphicPart.activeSelf)
        {
            anim.enabled = false;
        }
    }

    public IEnumerator WinTimer(PlayerTeam team)
    {
        yield return new WaitForSeconds(0.5f);
        
        Match.Goal.Raise(team);
    }

    /// <summary>
    /// Draw sequence: after 0.5 s replay recording stops, 1 s later the LED screen shows, and 3 s
    /// later the replay starts, 4.5 s in all.
    /// </summary>
    public IEnumerator DrawTimer()
    {
        yield return new WaitForSeconds(0.5f);
        ReplayMaster.StopSave();
        yield return new WaitForSeconds(1f);
        drawLEDScreen.Show();
        yield return new WaitForSeconds(3f);
        ReplayMaster.StartReplay();
    }

    public void StartCountdown()
    {
        rb2d.bodyType = RigidbodyType2D.Dynamic;
        rb2d.constraints = RigidbodyConstraints2D.None;
        graphicPart.SetActive(true);
        
        SFX.ResetPitch();
        
        // With delay 6, the Countdown animation starts at 4.5 s and the explosion coroutine at 6
        // s.
        countdown = delay;
        counting = true;
        
        anim.enabled = true;
        isIdle = true;
        
        anim.Play("Idle");
    }

    void UpdateCountdown()
    {
        if (counting)
        {
            countdown -= Time.deltaTime;
        }

        // The 1.5 s threshold plays Countdown once per fuse; StartCountdown sets isIdle back to
        // true.
        if(countdown <= 1.5f && isIdle)
        {
            isIdle = false;
            anim.Play("Countdown");
        }

        // ExplodeTimer clears counting before its first yield, so this starts only one coroutine
        // per fuse.
        if (countdown <= 0f && counting)
        {
            StartCoroutine(ExplodeTimer());
        }
    }

    IEnumerator ExplodeTimer()
    {
        counting = false;
        // Stores the velocity before freezing so RestartBallAfterExplosion can resume from it.
        startVelocity = rb2d.velocity;
        
        rb2d.isKinematic = true;
        rb2d.constraints = RigidbodyConstraints2D.FreezePosition;
        rb2d.velocity = Vector2.zero;

        yield return new WaitForSeconds(0.7f);
        Explosion();

        yield return new WaitForSeconds(0.5f);

        // If the graphics were turned off in the meantime, the ball stays frozen and no new fuse
        // starts.
        if (graphicPart.activeSelf)
        {
            RestartBallAfterExplosion();
        }
    }

    public void RestartBallAfterExplosion()
    {
        rb2d.isKinematic = false;
        rb2d.constraints = RigidbodyConstraints2D.None;
        rb2d.velocity = startVelocity/2;

        // Example: a startVelocity of (8, 2) becomes (4, 1); beyond x 6.5 it becomes (-4, 1) and
        // below -6.5 the x part is made positive, so a ball near either side heads back toward the
        // middle.
        if (transform.position.x > 6.5f)
        {
            rb2d.velocity = new Vector2(-Mathf.Abs(rb2d.velocity.x), rb2d.velocity.y);
        }
        else if(transform.position.x < -6.5f)
        {
            rb2d.velocity = new Vector2(Mathf.Abs(rb2d.velocity.x), rb2d.velocity.y);
        }
        
        explodeLight.enabled = false;
        for (int i = 0; i < particles.Length; i++)
        {
            particles[i].Stop();
        }

        StartCountdown();
    }

    public void Explosion()
    {
        SFX.PlayExplosion();
        explodeLight.enabled = true;
        
        for (int i = 0; i < particles.Length; i++)
        {
            particles[i].Play();
        }

        OnExplode.Raise();
        
        // When this is reached from ExplodeTimer, the ball itself is kinematic, so a hit on its
        // own collider doesn't move it.
        int hitCount = Physics2D.OverlapCircleNonAlloc(transform.position, explosionDistance, hitBuffer);
        
        for (int i = 0; i < hitCount; i++)
        {
            hitBuffer[i].GetComponent<IDamageable>()?.TakeDamage();

            Rigidbody2D hitRigid = hitBuffer[i].attachedRigidbody;
            if(hitRigid != null)
            {
                // The push points from the ball to each body; a body exactly at the centre gets a
                // zero vector and no push.
                Vector2 explodeDirection = (hitRigid.position - (Vector2)transform.position).normalized * explodeForce;
                hitRigid.AddForce(explodeDirection);
            }
        }
        
        CheckOutcomes();
    }

    public void CheckOutcomes()
    {
        var deathOutcome = ToasterLife.CheckDeathOutcome();
        
        switch (deathOutcome)
        {
            case ToasterDeathOutcome.Win:
                #region Win
                {
                    // Stopping all coroutines also ends the running ExplodeTimer, so the ball
                    // isn't restarted after a deciding explosion.
                    StopAllCoroutines();
                    Ball.HideAll();

                    var alives = Toaster.Currents.Where(t => !t.toasterLife.isDead);
                    foreach(var alive in alives)
                    {
                        StartCoroutine(WinTimer(alive.playerConfig.team));
                        // The return ends the loop after the first living toaster, so only one
                        // WinTimer starts, for that toaster's team.
                        return;
                    }
                }
                #endregion
                break;
            case ToasterDeathOutcome.Draw:
                #region Draw
                {
                    StopAllCoroutines();
                    Ball.HideAll();
                    
                    StartCoroutine(DrawTimer());
                }
                #endregion
                break;
        }
    }
}
