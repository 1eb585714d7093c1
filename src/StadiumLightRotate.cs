/*
 * Spins the object each frame around a tilted axis circling the vertical, marking that axis's tip
 * with a debug cross.
 */
using UnityEngine;

public class StadiumLightRotate : MonoBehaviour
{
    Vector3 endPoint = new Vector3();
    public float speed = 10f;

    // Update is called once per frame
    void Update()
    {
        endPoint.y = 8;
        endPoint.x = Mathf.Cos(Time.time);
        endPoint.z = Mathf.Sin(Time.time);

        DebugStuff.DrawCross(transform.position + endPoint);
        // Speed is in degrees per second; Rotate takes the axis in local space by default.
        transform.Rotate(endPoint , Time.deltaTime * speed);

    }
}
