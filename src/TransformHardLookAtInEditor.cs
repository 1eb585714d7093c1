/*
 * Runs in the editor as well, pointing this object's forward axis at the target each frame.
 */
using UnityEngine;

[ExecuteInEditMode]
public class TransformHardLookAtInEditor : MonoBehaviour {
    public Transform target;

    void OnEnable() {
        if(target != null) {
            transform.LookAt(target);
        }
    }

    void Update() {
        if (target != null) {
            transform.LookAt(target);
        }
    }
}
