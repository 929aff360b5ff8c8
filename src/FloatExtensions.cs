using UnityEngine;

/// <summary>
/// Float helpers shared by the gameplay scripts.
/// </summary>
public static class FloatExtensions
{
    /// <summary>
    /// Shapes a value with a curve: the curve evaluated at the value.
    /// </summary>
    public static float Custom(this float value, AnimationCurve curve)
    {
        return curve.Evaluate(value);
    }
}
