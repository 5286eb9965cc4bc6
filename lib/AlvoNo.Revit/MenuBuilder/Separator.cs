namespace AlvoNo.Revit.MenuBuilder
{
    /// <summary>
    /// A line between the items of a drop-down button.
    /// </summary>
    public class Separator : MenuItem
    {
    }
}
