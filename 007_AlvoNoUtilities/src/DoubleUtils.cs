using System;

namespace AlvoNo.Utilities;

public static class DoubleUtils
{
    /// <summary>
    /// Whether the two numbers differ by no more than the tolerance.
    /// </summary>
    public static bool IsDoublesEqual(this double value, double other, double tolerance = 1e-9)
    {
        return Math.Abs(value - other) <= tolerance;
    }
}
