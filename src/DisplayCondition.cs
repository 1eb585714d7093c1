using UnityEngine;

public class DisplayCondition : MonoBehaviour {
    public bool condition = false; // set this to the bool value to evaluate
    /// <summary>
    /// Both start false, so a condition that begins false never applies its state until it first
    /// becomes true.
    /// </summary>
    bool lastState = false; // store the last state so we know if it changes

    // Usefull when the target value should be false
    public bool inverse = false;
    public Behaviour[] behaviours;

    void Update() {
        // if the condition has changed, call ChangeState
        if (lastState != condition) {
            lastState = condition;
            ChangeState(condition);
        }
    }
    public void ChangeState(bool state) {
        // for each object, ?let the script running if state == true
        foreach (Behaviour behaviour in behaviours) {
            // inverse enables the behaviours when the condition is false.
            behaviour.enabled = inverse? !state : state;
        }
    }
}
