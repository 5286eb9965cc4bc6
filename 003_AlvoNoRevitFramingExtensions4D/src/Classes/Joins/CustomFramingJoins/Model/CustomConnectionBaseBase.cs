namespace AlvoNo.Revit.FramingExtensions4D.Classes.Joins.CustomFramingJoins.Model
{
    /// <summary>
    /// A saved layout of a custom framing connection.
    /// </summary>
    public class CustomConnectionBaseBase
    {
    }
}
