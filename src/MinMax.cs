/*
 * A serializable float range, with extensions that sample it, interpolate across it, invert an
 * interpolation and clamp to its ends.
 */
using System;
using UnityEngine;

[Serializable]
public struct MinMax { 
    public float min;
    public float max;

    public MinMax(float _min, float _max)
    {
        min = _min;
        max = _max;
    }
}

public static class MinMaxExt
{
    public static float GetRandomValue(this MinMax val)
    {
        // The float overload of Random.Range can return either end.
        return UnityEngine.Random.Range(val.min, val.max);
    }

    public static float Lerp(this MinMax val, float t)
    {
        return Mathf.Lerp(val.min, val.max, t);
    }

    public static float LerpUnclamped(this MinMax val, float t)
    {
        return Mathf.LerpUnclamped(val.min, val.max, t);
    }

    /// <summary>
    /// Gives where t sits in the range, as a value from 0 to 1: min 2, max 4 and t 3 give 0.5.
    /// </summary>
    public static float InverseLerp(this MinMax val, float t)
    {
        return Mathf.InverseLerp(val.min, val.max, t);
    }

    public static float Clamp(this MinMax val, float t)
    {
        return Mathf.Clamp(t, val.min, val.max);
    }

}
