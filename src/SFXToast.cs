/*
 * Publishes this object's AudioSource through a static property; the last instance to wake
 * overwrites Current.
 */
using UnityEngine;

public class SFXToast : MonoBehaviour
{
    public static AudioSource Current { get; private set; }

    void Awake()
    {
        Current = GetComponent<AudioSource>();
    }

}
