using System;

namespace AlvoNo.Utilities;

public static class DoubleUtilities
{
    private const double Tolerance = 1e-9;

    public static bool IsDoublesEqual(this double value1, double value2)
    {
        return Math.Abs(value1 - value2) < Tolerance;
    }

    public static bool IsLessOrEqual(this double value1, double value2)
    {
        return value1 < value2 || IsDoublesEqual(value1, value2);
    }

    public static bool IsMoreOrEqual(this double value1, double value2)
    {
        return value1 > value2 || IsDoublesEqual(value1, value2);
    }

    public static bool IsMoreAndNotEqual(double value1, double value2)
    {
        return value1 > value2 && !IsDoublesEqual(value1, value2);
    }
}
