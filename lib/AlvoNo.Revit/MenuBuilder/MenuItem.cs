namespace AlvoNo.Revit.MenuBuilder
{
    /// <summary>
    /// An item of a ribbon panel or of a drop-down button, created in Revit by MenuCreator.
    /// </summary>
    public abstract class MenuItem
    {
    }
}
