/*
 * Starts the group fully transparent each time this component is enabled, then shows it at full
 * opacity once the delay has passed; disabling hides it again.
 */
using UnityEngine;

public class CanvasGroupAppearDelay : MonoBehaviour {
    public CanvasGroup group;
    public float delay = 0f;

    float startTime;
    bool counting;

    private void Reset() {
        group = GetComponent<CanvasGroup>();
    }

    private void OnEnable() {
        group.alpha = 0f;
        counting = true;
        startTime = Time.time;
    }

    private void OnDisable() {
        group.alpha = 0f;
    }

    private void Update() {
        if (!counting) return;

        if(Time.time > startTime + delay) {
            group.alpha = 1f;
            counting = false;
        }
    }
}
