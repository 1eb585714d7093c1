using UnityEngine;

public static class Forces
{
    public static Vector2 DeflectForce(Rigidbody2D rb2d, Vector2 targetDirection, bool keepSpeed = true)
    {
        float currVelMag = rb2d.velocity.magnitude;
        // Adding this to the velocity yields targetDirection exactly; keepSpeed and currVelMag do
        // not affect the result.
        Vector2 result = targetDirection - rb2d.velocity;

        return result;
    }

}
