/*
 * Keeps the rigidbody kinematic with built-in gravity off, and each physics step adds its own
 * gravity of -9.81 times gravityScale on y, so a scale of 2 gives -19.62. The push moves the body
 * only once isKinematic is cleared.
 */
using UnityEngine;

public class ToastDecor : MonoBehaviour
{
    Rigidbody rb;
    float globalGravity = -9.81f;
    public float gravityScale;

    private void Start()
    {
        rb = GetComponent<Rigidbody>();
        rb.useGravity = false; 
        rb.isKinematic = true;
    }

    private void FixedUpdate()
    {
        Vector3 gravity = globalGravity * gravityScale * Vector3.up;
        rb.AddForce(gravity, ForceMode.Acceleration);
    }
}
