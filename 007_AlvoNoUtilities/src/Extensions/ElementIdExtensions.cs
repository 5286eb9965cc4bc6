using Autodesk.Revit.DB;

namespace AlvoNo.Utilities.Extensions;

public static class ElementIdExtensions
{
    /// <summary>
    /// The id's number (an int before Revit 2024, a long since).
    /// </summary>
    public static long IntOrLong(this ElementId id)
    {
        return id.Value;
    }
}
