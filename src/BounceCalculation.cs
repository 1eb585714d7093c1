/*
 * Finds where a shot must strike a horizontal ground line to bounce from one point to a target. It
 * mirrors the target below the ground, then intersects the straight line to that mirror image with
 * the ground.
 */
using UnityEngine;

public static class BounceCalculation {


    public static Vector2 GetBounceGroundPoint(Vector2 currPoint, Vector2 targetPoint, float yGround)
    {

        Vector2 reflectedTarget = GetUnderGroundReflection(targetPoint, yGround);

        return GetLineAndGroundIntersection(currPoint, reflectedTarget, yGround);
    }

    public static Vector2 GetLineAndGroundIntersection(Vector2 linePointOne, Vector2 linePointTwo, float yGround)
    {
        // A vertical line has no slope; it meets the ground at its own x.
        if (linePointOne.x == linePointTwo.x)
        {
            return new Vector2(linePointOne.x, yGround);
        }

        // Writes the line as y = lineSlope * x + bNum and solves for x at y = yGround; points
        // (0,0) and (2,2) with ground 1 give slope 1, bNum 0 and x 1.
        float lineSlope = (linePointTwo.y - linePointOne.y) / (linePointTwo.x - linePointOne.x);
        float bNum = linePointOne.y - (lineSlope * linePointOne.x);
                
        Vector2 groundIntersection = new Vector2(0, yGround);
        groundIntersection.x = (yGround - bNum) / lineSlope;
        return groundIntersection;


    }

    public static Vector2 GetUnderGroundReflection(Vector2 point, float yGround)
    {
        Vector2 reflectedPoint = point;

        // Ground 0 and a point at y 3 give y -3.
        reflectedPoint.y = yGround - (point.y - yGround);

        return reflectedPoint;
    }
}
