namespace AlvoNo.Utilities.Extensions;

public static class DoubleExtensions
{
    public static bool IsDoubleEqual(this double value, double other)
    {
        return DoubleUtilities.IsDoublesEqual(value, other);
    }

    public static bool IsMoreAndNotEqual(this double value, double other)
    {
        return DoubleUtilities.IsMoreAndNotEqual(value, other);
    }
}
