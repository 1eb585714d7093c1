/*
 * Calls Show on each toast in the array when ForceShow is invoked.
 */
using UnityEngine;

public class ForceShow2DToasts : MonoBehaviour
{
    public Toast[] toasts;

    public void ForceShow()
    {
        for (int i = 0; i < toasts.Length; i++)
        {
            toasts[i].Show();
        }
    }
}
