using UnityEngine;

public static class GameObjectExt
{
    /// <summary>
    /// GetComponent is only called when toCheck is null, including a destroyed component.
    /// </summary>
    public static T GrabComponentIfNull<T>(this GameObject gObj, T toCheck) where T : Component
    {
        if (toCheck == null)
        {
            return gObj.GetComponent<T>();
        }

        return toCheck;
    }

    public static string GetFullDebugName(this GameObject gobj)
    {
        // Builds a path like "Root/Child/Obj" by prepending each ancestor's name in turn.
        Transform currentTransform = gobj.transform; // The current transform to be used for hierarchy traversal.
        string objName = gobj.name;
        while (currentTransform.parent != null)
        { // Go up until there is no parent (i.e. the root of the hierarchy).
            objName = objName.Insert(0, currentTransform.parent.gameObject.name + "/");
            currentTransform = currentTransform.parent;
        }
        return objName;
    }

}
