using System;
using System.Globalization;

namespace AlvoNo.Revit.Extentions.Utilities;

/// <summary>
/// The region whose type tables the add-ins use.
/// </summary>
public static class RegionUtils
{
    /// <summary>
    /// The two-letter region of the current culture; the default when the culture names none.
    /// </summary>
    public static string GetRegionName(string defaultRegion)
    {
        try
        {
            if (CultureInfo.CurrentCulture.IsNeutralCulture || CultureInfo.CurrentCulture.Equals(CultureInfo.InvariantCulture))
            {
                return defaultRegion;
            }
            return new RegionInfo(CultureInfo.CurrentCulture.Name).TwoLetterISORegionName;
        }
        catch (ArgumentException)
        {
            return defaultRegion;
        }
    }
}
