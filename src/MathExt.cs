/*
 * Float helpers: a sign with a dead zone, range tests with chosen inclusive ends, and rounding to
 * a number of decimal places.
 */
using UnityEngine;

public static class MathExt
{
    public const float PI_HALF = Mathf.PI / 2f;

    public static int SignOrZero(this float number)
    {
        return number.SignOrZero(0f);
    }

    /// <summary>
    /// Values within margin of zero count as zero: with margin 0.1, -0.05 gives 0 and -0.2 gives
    /// -1.
    /// </summary>
    public static int SignOrZero(this float number, float margin)
    {
        if(number < -margin)
        {
            return -1;
        }else if (number > margin)
        {
            return 1;
        }

        return 0;
    }

        public static bool IsBetween(this float number, float min, float max)
    {
        // Both ends are exclusive, so 1 is not between 1 and 2.
        return number > min && number < max;
    }

    public static bool IsBetween(this float number, MinMax range)
    {
        return number > range.min && number < range.max;
    }

    public static bool IsBetween(this float number, float min, float max, bool minInclusive, bool maxInclusive)
    {
        if (minInclusive)
        {
            if (!maxInclusive)
            {
                return number >= min && number < max;
            }
            else
            {
                return number >= min && number <= max;
            }
        }
        else
        {
            if (maxInclusive)
            {
                return number > min && number <= max;
            }
        }


        // Reached only when both ends are exclusive.
        return number > min && number < max;

    }

    public static float SetDecimals(this float number, int decimals)
    {
        // Negative decimals count as zero, which rounds to a whole number.
        decimals = Mathf.Max(decimals, 0);

        float factor = Mathf.Pow(10, decimals);
        // 3.14159 with 2 decimals scales to 314.159, rounds to 314, and divides back to 3.14.
        return Mathf.Round(number * factor) / factor;
    }

}
