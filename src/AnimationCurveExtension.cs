/*
 * Returns the curve's time span as the time of its last key, or 0 when the curve has no keys.
 */
using UnityEngine;

public static class AnimationCurveExtension
{
    public static float Duration(this AnimationCurve curve)
    {
        return curve.keys.Length == 0 ? 0f : curve.keys[curve.length - 1].time;
    }
}
