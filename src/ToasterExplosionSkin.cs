/*
 * Serializable bundle of colors and gradients describing an explosion's look for one toaster
 * color.
 */
using UnityEngine;

[System.Serializable]
public struct ToasterExplosionSkin
{
    public string name;
    public ToasterColor toasterColor;
    public Color metalPartsColor;
    public Gradient smokeColorOverLifetime;
    public Gradient trailsColorOverLifetime;
}
