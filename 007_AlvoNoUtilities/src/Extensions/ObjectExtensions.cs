using System;
using System.Globalization;

namespace AlvoNo.Utilities.Extensions;

public static class ObjectExtensions
{
    /// <summary>
    /// The value converted to T (invariant culture); DBNull, null or a value that does not convert
    /// give default(T).
    /// </summary>
    public static T TryCast<T>(this object value)
    {
        if (value == null || value is DBNull)
        {
            return default;
        }
        if (value is T typed)
        {
            return typed;
        }
        try
        {
            return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
        }
        catch (Exception)
        {
            return default;
        }
    }
}
