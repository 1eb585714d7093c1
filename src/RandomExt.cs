/*
 * Random helpers built on Random.value: a bool, a sign of 1 or -1, a 0 or 1, and a sign that can
 * also be zero.
 */
using System;
using UnityEngine;

public static class RandomExt
{
	public static bool Bool()
	{
		return UnityEngine.Random.value > 0.5f;
	}

	public static int Sign()
	{
		return UnityEngine.Random.value > 0.5f ? 1 : -1;
	}

    public static int SignOrZero()
    {
        float rand = UnityEngine.Random.value;

        // The thresholds at 0.333 and 0.667 split the value into roughly equal thirds for -1, 0
        // and 1.
        if (rand < 0.333f)
        {
            return -1;
        }else  if (rand < 0.667f)
        {
            return 0;
        }
        else
        {
            return 1;
        }        
    }

    public static int ZeroOne()
    {
        // Uses >= where Bool and Sign use >, so a value of exactly 0.5 gives 1.
        return UnityEngine.Random.value >= 0.5f ? 1 : 0;
    }
}
