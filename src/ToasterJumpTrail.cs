/*
 * Fades the trail renderers in on each super-jump feedback event and back out over trailDuration
 * by rewriting the alpha of one shared single-key gradient. Start builds that gradient from
 * trailColor and leaves the trails at zero alpha. Update advances the tween and samples alphaCurve
 * for the current alpha.
 */
using UnityEngine;

public class ToasterJumpTrail : MonoBehaviour
{
    public float trailDuration = 0.5f;
    public AnimationCurve alphaCurve = new AnimationCurve(new Keyframe(0, 1f), new Keyframe(1f, 0f));

    public Color trailColor = Color.white;
    Gradient currGradient = new Gradient();
    public GradientColorKey[] colorKeys = new GradientColorKey[1];
    public GradientAlphaKey[] alphaKeys = new GradientAlphaKey[1];

    public TrailRenderer[] trails;
    public ToasterBump toasterBump;

    float currAlpha;
    TweenProgress alphaTween;
    // Start is called before the first frame update
    void Start()
    {
        alphaTween = new TweenProgress();
        alphaTween.SetDuration(trailDuration);
        alphaKeys[0] = new GradientAlphaKey(trailColor.a, 0f);
        colorKeys[0] = new GradientColorKey(trailColor, 0f);
        currGradient.SetKeys(colorKeys, alphaKeys);
        for(int i = 0; i < trails.Length; i++)
        {
            trails[i].colorGradient = currGradient;
        }
        UpdateAlpha(0f);
    }

    void OnEnable()
    {
        toasterBump.OnSuperJumpFeedback += StartTrail;
    }

    void OnDisable()
    {
        toasterBump.OnSuperJumpFeedback -= StartTrail;
    }

    // Update is called once per frame
    void Update()
    {
        if(alphaTween.Updating)
        {
            alphaTween.UpdateTween();
            // With the default curve, alpha is full when the tween restarts and reaches 0 at the
            // end; halfway through 0.5 seconds it is 0.5.
            currAlpha = alphaCurve.Evaluate(alphaTween.Progress);
            UpdateAlpha(currAlpha);
        }
    }

    void UpdateAlpha(float alpha)
    {
        // The curve value is multiplied by trailColor's own alpha, so the trail never exceeds the
        // configured opacity.
        alphaKeys[0].alpha = currAlpha * trailColor.a;
        currGradient.SetKeys(colorKeys, alphaKeys);
        // Every trail gets the rebuilt gradient again so the new alpha shows.
        for(int i = 0; i < trails.Length; i++)
        {
            trails[i].colorGradient = currGradient;
        }
    }

    void StartTrail()
    {
        alphaTween.RestartTween();
    }
}
