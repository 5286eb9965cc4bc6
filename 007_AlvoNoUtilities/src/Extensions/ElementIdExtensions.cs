using Autodesk.Revit.DB;

namespace AlvoNo.Utilities.Extensions;

public static class ElementIdExtensions
{
    /// <summary>
    /// The id's value as a long, whatever width the Revit version stores it in.
    /// </summary>
    public static long IntOrLong(this ElementId id)
    {
        return id.Value;
    }
}
