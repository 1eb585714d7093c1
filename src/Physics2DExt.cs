/*
 * Builds a 2D contact filter for the layers that this object's layer collides with in the physics
 * settings. By default it ignores triggers and applies the mask.
 */
using UnityEngine;

public static class Physics2DExt
{
    public static ContactFilter2D GetContactFilter2D(this GameObject gameObj)
    {
        return gameObj.GetContactFilter2D(false, true);
    }

    public static ContactFilter2D GetContactFilter2D(this GameObject gameObj, bool useTriggers, bool useLayerMask)
    {
        ContactFilter2D result = new ContactFilter2D();


        result.useTriggers = useTriggers;
        result.SetLayerMask(Physics2D.GetLayerCollisionMask(gameObj.layer));
        // SetLayerMask also turns useLayerMask on, so this assignment comes after it to respect
        // the argument.
        result.useLayerMask = useLayerMask;

        return result;
    }
}
