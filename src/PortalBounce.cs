/*
 * Drives the portal material's _DeformationPower from a curve. StartBounce restarts a tween of the
 * set duration, and while the tween is updating, each frame writes the curve value at its progress
 * multiplied by force.
 */
using UnityEngine;

public class PortalBounce : MonoBehaviour
{
    TweenProgress tween = new TweenProgress();

    public AnimationCurve curve;
    public float duration = 0.5f;
    public float force = 1f;

    public Material portal;

    public void StartBounce()
    {
        tween.SetDuration(duration);
        tween.RestartTween();
    }

    void Update()
    {
        if (tween.Updating)
        {
            tween.UpdateTween();

            portal.SetFloat("_DeformationPower", curve.Evaluate(tween.Progress) * force);
        }
    }
}
