using Autodesk.Revit.DB;

namespace AlvoNo.ElementUtils
{
    public static class ElementIdExtentions
    {
        /// <summary>
        /// The id's value as a long (an int before Revit 2024, a long since).
        /// </summary>
        public static long IntOrLong(this ElementId id)
        {
            return id.Value;
        }
    }
}
