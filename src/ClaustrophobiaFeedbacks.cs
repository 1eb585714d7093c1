/*
 * Drives a rising-floor effect from a progress value t between 0 and 1. StartMoveUp, StartMoveDown
 * and StopMove set the direction, and UpdateTween moves t at rates set by ascendDuration and
 * descendDuration. UpdateFeedbacks then maps t through curves to set the minimum door position,
 * lift the ground visual, ground slab, ground collider and halo by up to upPosition, feed the
 * ranged feedbacks, shift the ambient light toward the death color, and swap the default ceiling
 * for the ceiling saws. SaveDefaultValues must run before any of this, because it captures the
 * base heights and the default ambient color. ApplyProgress jumps straight to a given progress.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class ClaustrophobiaFeedbacks : MonoBehaviour
{
    [Header("Options")]
    [SerializeField] private float upPosition = 8f;
    [SerializeField] private float ascendDuration;
    [SerializeField] private float descendDuration;
    [SerializeField] private float doorOpenFactor = 1.2f;
    [SerializeField] private float doorOpenAdded = 0.1f;
    [SerializeField] private AnimationCurve curve;
    [SerializeField, Range(0f, 1f)] private float ceilingAppearTime;
    [SerializeField] private Color deathAmbientLightColor;
    [SerializeField] private AnimationCurve doorOpenCurve;
    
    [Header("References")] 
    [SerializeField] private AnimatorHideable ceilingSaws;
    [SerializeField] private Transform haloBase;
    [SerializeField] private IFeedback_Obj[] appearFeedbacks;
    [SerializeField] private IRangedFeedback_Obj[] rangedFeedback;
    [SerializeField] private IRangedFeedback_Obj[] rangedFeedbackFromSaws;
    
    private float t;
    private float eased;
    
    private TweenDirection direction;
    
    private Color defaultAmbientLight;
    
    private bool ceilingVisible;
    private Coroutine ceilTimer;
    
    private float groundVisualBasePosition;
    private float classicSlabBasePosition;
    private float groundColliderBasePosition;
    private float haloBasePosition;

    public void StartMoveUp() => direction = TweenDirection.Up;
    public void StartMoveDown() => direction = TweenDirection.Down;
    public void StopMove() => direction = TweenDirection.None;

    public void ApplyProgress(float progress)
    {
        t = progress;
        UpdateFeedbacks(true);
        // This keeps the flag matching the progress even when UpdateFeedbacks returns early
        // because there is no ground visual.
        ceilingVisible = progress >= ceilingAppearTime;
    }

    public void SaveDefaultValues()
    {
        defaultAmbientLight = RenderSettings.ambientLight;
        
        groundVisualBasePosition = MatchTerrain.Current.groundVisual.transform.position.y;
        classicSlabBasePosition = MatchTerrain.Current.classicGroundSlab.transform.position.y;
        groundColliderBasePosition = MatchTerrain.Current.groundCollider.transform.position.y;
        haloBasePosition = haloBase.position.y;
    }

    public void UpdateTween()
    {
        if (direction == TweenDirection.Up)
        {
            // For example, with an ascendDuration of 2, t rises by deltaTime/2 each frame and goes
            // from 0 to 1 in two seconds before being clamped.
            t += Time.deltaTime * (1f / ascendDuration);

            if (t > 1f)
            {
                t = 1f;
                return;
            }
        }
        else if(direction == TweenDirection.Down) 
        {
            t -= Time.deltaTime * (1f / descendDuration);
            if (t < 0f)
            {
                t = 0f;
            }
        }
    }
    
    public void UpdateFeedbacks(bool instant)
    {
        if(MatchTerrain.Current.groundVisual == null) return;
        var eased = curve.Evaluate(t);
        
        // For example, if doorOpenCurve returns 0.5, the default factor of 1.2 and offset of 0.1
        // give a minimum of 0.7.
        Doors.SetMinimumPosition(doorOpenCurve.Evaluate(t) * doorOpenFactor + doorOpenAdded);

        // Mathf.Lerp clamps eased to the 0..1 range. With an upPosition of 8 and an eased value of
        // 0.5, each object sits 4 units above the base height captured in SaveDefaultValues.
        SetVerticalPosition(MatchTerrain.Current.groundVisual.transform, Mathf.Lerp(groundVisualBasePosition, groundVisualBasePosition + upPosition, eased));
        SetVerticalPosition(MatchTerrain.Current.classicGroundSlab.transform, Mathf.Lerp(classicSlabBasePosition, classicSlabBasePosition + upPosition, eased));
        SetVerticalPosition(MatchTerrain.Current.groundCollider.transform, Mathf.Lerp(groundColliderBasePosition, groundColliderBasePosition + upPosition, eased));
        SetVerticalPosition(haloBase, Mathf.Lerp(haloBasePosition, haloBasePosition + upPosition, eased));

        foreach (var f in rangedFeedback)
        {
            f.item.Feedback(eased);
        }

        // deadProgress stays at 0 until t reaches ceilingAppearTime and then rises to 1. For
        // example, with ceilingAppearTime at 0.6 and t at 0.8, it is 0.5.
        var deadProgress = Mathf.InverseLerp(ceilingAppearTime, 1f, t);
        RenderSettings.ambientLight = Color.Lerp(defaultAmbientLight, deathAmbientLightColor, deadProgress);

        foreach (var sawFeedback in rangedFeedbackFromSaws)
        {
            sawFeedback.item.Feedback(deadProgress);
        }

        // The visibility flag stops the saws from toggling every frame. Passing instant reapplies
        // the current state even when the flag already matches it.
        if ((!ceilingVisible || instant) && t >= ceilingAppearTime) SetCeilingSawsVisible(true, instant);
        else if ((ceilingVisible || instant) && t < ceilingAppearTime) SetCeilingSawsVisible(false, instant);
    }

    private void SetCeilingSawsVisible(bool state, bool instant)
    {
        ceilingVisible = state;
        ceilingSaws.SetVisibleState(state, instant);

        // A pending delayed restore is cancelled so it cannot bring the default ceiling back after
        // the saws have reappeared.
        if (ceilTimer != null) StopCoroutine(ceilTimer);
        
        // When the saws hide without instant, the default ceiling returns 0.75 s later. Otherwise
        // it is set to the opposite of the saws at once.
        if (!state && !instant) ceilTimer = StartCoroutine(CloseCeilingTimer());
        else
        {
            MatchTerrain.Current.defaultCeiling.SetVisibleState(!state, instant);
        }

        // appearFeedbacks fire on every call that makes the saws visible, including each forced
        // instant reapply.
        if (state)
        {
            foreach (IFeedback_Obj f in appearFeedbacks)
            {
                f.item.Feedback();
            }
        }
    }

    private IEnumerator CloseCeilingTimer()
    {
        yield return new WaitForSeconds(.75f);
        MatchTerrain.Current.defaultCeiling.SetVisibleState(true, false);
    }

    private void SetVerticalPosition(Transform _transform, float _verticalPosition)
    {
        var pos = _transform.position;
        pos.y = _verticalPosition;
        _transform.position = pos;
    }

    private void SetVerticalPosition(Rigidbody2D _rb, float _verticalPosition)
    {
        var pos = _rb.position;
        pos.y = _verticalPosition;
        _rb.MovePosition(pos);
    }

    private enum TweenDirection
    {
        None,
        Up,
        Down
    }
}
