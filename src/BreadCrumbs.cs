/*
 * Publishes this object's ParticleSystem through a static property; the last instance to wake
 * overwrites Current.
 */
using UnityEngine;

public class BreadCrumbs : MonoBehaviour
{
    public static ParticleSystem Current { get; private set; }

    void Awake()
    {
        Current = GetComponent<ParticleSystem>();
    }

}
