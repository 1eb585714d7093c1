using UnityEngine;

public static class Forces
{
    public static Vector2 DeflectForce(Rigidbody2D rb2d, Vector2 targetDirection, bool keepSpeed = true)
    {
        float currVelMag = rb2d.velocity.magnitude;
        // Adding this to the velocity yields targetDirection, at the current speed with keepSpeed.
        return (keepSpeed ? targetDirection.normalized * currVelMag : targetDirection) - rb2d.velocity;
    }

}
