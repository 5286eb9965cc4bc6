namespace AlvoNo.Geometry
{
    public static class DoubleUtilities
    {
        /// <summary>
        /// Difference under which two lengths count as equal.
        /// </summary>
        public const double Tolerance = 0.0001;

        public static bool IsDoubleEqual(this double value, double other)
        {
            return System.Math.Abs(value - other) <= Tolerance;
        }

        public static bool IsLessOrEqual(this double value, double other)
        {
            return value < other || value.IsDoubleEqual(other);
        }

        public static bool IsMoreOrEqual(this double value, double other)
        {
            return value > other || value.IsDoubleEqual(other);
        }

        public static bool IsMoreAndNotEqual(this double value, double other)
        {
            return value > other && !value.IsDoubleEqual(other);
        }
    }
}
