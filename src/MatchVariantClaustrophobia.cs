/*
 * A match variant that runs claustrophobia feedbacks while it is current. Starting it hooks damage
 * and fire-ball events, resets progress and hides the draw screen, and each frame then advances
 * the feedback tween. A fire ball starts an upward move, while damage dealt with balls shown goes
 * to the outcome manager, which may start a downward move or show the draw screen. Stopping
 * unhooks the events and disables the feedbacks.
 */
using UnityEngine;
using UnityEngine.Events;

[RequireComponent(typeof(ClaustrophobiaFeedbacks))]
public class MatchVariantClaustrophobia : MatchVariant
{
    [SerializeField] private ClaustrophobiaFeedbacks feedbacks;
    [SerializeField] private DamageCollider damageCollider;
    [SerializeField] private AnimatorHideable drawTV;
    
    private bool firstTime = true;

    protected override void Awake()
    {
        base.Awake();
        feedbacks = GetComponent<ClaustrophobiaFeedbacks>();
        feedbacks.enabled = false;
    }

    private void Update()
    {
        if (Current != this) return;
        
        feedbacks.UpdateTween();
        feedbacks.UpdateFeedbacks(false);
    }

    public override void StartVariant()
    {
        base.StartVariant();
        
        // Default values are saved on the first start only.
        if (firstTime)
        {
            feedbacks.SaveDefaultValues();
            firstTime = false;
        }
        
        damageCollider.OnDamageDealed += CheckDeathOutcome;
        Match.FireBall += OnFireBall;
        
        feedbacks.enabled = true;
        feedbacks.ApplyProgress(0);
        feedbacks.StopMove();
        
        drawTV.HideInstant();
    }

    public override void StopVariant()
    {
        // Read before base.StopVariant runs, so that progress is reset only if this variant was
        // running.
        bool wasCurrent = Current == this;
        
        base.StopVariant();
        
        damageCollider.OnDamageDealed -= CheckDeathOutcome;
        Match.FireBall -= OnFireBall;
        
        feedbacks.StopMove();

        if (wasCurrent)
            feedbacks.ApplyProgress(0);

        feedbacks.enabled = false;
        
        drawTV.HideInstant();
    }

    public void CheckDeathOutcome()
    {
        // With no balls shown, the damage is ignored.
        if(Ball.Shown.Count <= 0) return;
        
        ToasterDeathOutcomeManager.ProcessOutcome(this, feedbacks.StartMoveDown, null, OnDraw);
    }

    public void OnDraw() => drawTV.Show();

    public void OnFireBall() => feedbacks.StartMoveUp();
}
