/*
 * Marks a point that toasts can be pulled toward. Enabled magnets sit in the static Current list
 * for ToastMagnetized to scan, and a magnet tied to a slot turns itself off while its toaster is
 * tilted away from upright.
 */
using System.Collections.Generic;
using UnityEngine;

public class ToastMagnet : MonoBehaviour {


    public static List<ToastMagnet> Current = new List<ToastMagnet>();
    /// <summary>
    /// Stays true when no slot is assigned, because Update only recomputes it when a slot exists.
    /// </summary>
    private bool active = true;

    public bool Active {
        get {
            return active;
        }
    }


    [Range(-1, 1f)]
    public float minNormal = 0.9f;
    public ToasterSlotButton slot;
    public float minDistanceFromEjectSpot = 0.5f;

    Vector2 currUpDirection;

    [Header("Debug")]
    public bool debug;

    private void OnEnable() {
        if (!Current.Contains(this)) Current.Add(this);
    }

    private void Start() {
        if (slot != null) slot.MainMagnet = this;
    }

    private void OnDisable() {
        Current.Remove(this);
    }


    void Update() {
        if (slot != null) {
            float angle = slot.toaster != null ? slot.toaster.transform.rotation.eulerAngles.z : 0f;
            currUpDirection = Vector2Ext.DegToVector2(angle + 90f);
            Debug.DrawLine(transform.position, transform.position + (Vector3)currUpDirection.normalized, Color.blue);
            // The magnet is usable only while the toaster's up direction points mostly upward;
            // raising minNormal narrows the accepted tilt.
            active = currUpDirection.normalized.y >= minNormal;
        }

        if (debug) {
            DebugStuff.DrawCross(transform.position, active ? Color.green :  Color.red, 0.5f);
        }
    }

}
