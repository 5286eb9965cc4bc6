using System;

namespace AlvoNo.Utilities;

public static class DoubleUtilities
{
    private const double Tolerance = 1e-9;

    public static bool IsDoublesEqual(double value1, double value2)
    {
        return Math.Abs(value1 - value2) < Tolerance;
    }
}
