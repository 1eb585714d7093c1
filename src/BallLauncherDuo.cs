/*
 * Fires a second ball alongside the base launcher's ball, plays a second set of launch feedback,
 * and shows or hides a second repulsor tip along with the base launcher. The first ball leaves
 * from ballAnchor with the negated velocity, and the second leaves from ballAnchor2 with the same
 * velocity unnegated, so the two balls travel in opposite directions.
 */
using UnityEngine;

public class BallLauncherDuo : BallLauncher
{
    [Header("BallLauncherDuo")]
    public GameObject repulsorTip2;
    
    public SquashAndStretch squashStretch2;
    public ParticleSystem smokeParticles2;
    public Transform ballAnchor2;

    private Vector2 velocity2;

    public override void LaunchBall()
    {
        this.velocity = Vector2Ext.DegToVector2(-this.angle) * this.launchForce;
        Ball.GetActiveBall(true).LaunchBall(this.ballAnchor, -this.velocity);
        // With one active ball or none, the launch stops here, so Ball.Active[1] is read only when
        // a second ball exists.
        if (Ball.Active.Count <= 1)
            return;
        this.velocity2 = Vector2Ext.DegToVector2(-this.angle) * this.launchForce;
        Ball.Active[1].LaunchBall(this.ballAnchor2, this.velocity2);
    }


    public override void FireFeedback()
    {
        base.FireFeedback();
        this.squashStretch2.StartSquashAnim();
        this.smokeParticles2.Emit(5);
    }


    public override void Show()
    {
        base.Show();
        repulsorTip2.SetActive(true);
    }

    public override void Hide()
    {
        repulsorTip2.SetActive(false);
        base.Hide();
    }

    public override void HideInstant()
    {
        // hidden is read before base.HideInstant runs, so the tip is switched off only when the
        // launcher was showing.
        if (!hidden) repulsorTip2.SetActive(false);
        base.HideInstant();
    }

    public override void ShowInstant()
    {
        if (hidden) repulsorTip2.SetActive(true);
        base.ShowInstant();
    }
    
}
