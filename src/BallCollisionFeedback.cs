/*
 * On contact with layer 12, calls Feedback(feedbackForce) on each assigned component that
 * implements IRangedFeedback.
 */
using UnityEngine;
public class BallCollisionFeedback : MonoBehaviour
{
    [SerializeField]
    [InterfaceType(typeof(IRangedFeedback))]
    Component[] feedbacks;
    public float feedbackForce = 1;

    private void OnCollisionEnter2D(Collision2D other) {
        if(other.gameObject.layer != 12)
            return;

        foreach (var item in feedbacks) {
            (item as IRangedFeedback)?.Feedback(feedbackForce);

        }
    }
}
