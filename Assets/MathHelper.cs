/*
 * Static float helpers for wrapping ranges and angles.
 */
using UnityEngine;

public static class MathHelper
{
    /// <summary>
    /// Wraps out-of-range values to the opposite bound instead of by remainder: with 0 to 10, -1
    /// gives 10 and 11 gives 0.
    /// </summary>
    public static float LoopClamp(float value, float min, float max)
    {
        if (value < min)
        {
            return max;
        }
        else if (value > max)
        {
            return min;
        }
        return value;
    }

    /// <summary>
    /// Maps angles above 180 to negative: 350 becomes -10; values at or below 180 pass unchanged.
    /// </summary>
    public static float NormalizePitch(float angle)
    {
        if (angle > 180.0f)
            angle -= 360.0f;
        return angle;
    }
}
