using Autodesk.Revit.DB;

namespace AlvoNo.ElementUtils
{
    /// <summary>
    /// Makes element ids from stored numbers, whatever width the Revit version keeps them in.
    /// </summary>
    public static class ElementIdWrapper
    {
        public static ElementId Create(this long id)
        {
            return new ElementId(id);
        }
    }
}
