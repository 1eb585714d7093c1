/*
 * Spins about its local z axis by speed/10 degrees each frame.
 */
using UnityEngine;

public class RotationArroundY : MonoBehaviour {

    public float speed;

    void Update()
    {
        transform.rotation *= Quaternion.Euler(0f, 0f, speed/10f);
    }

}
