using Autodesk.Revit.DB;

namespace AlvoNo.ElementUtils
{
    public static class LevelUtils
    {
        /// <summary>
        /// The level the element stands on, or null.
        /// </summary>
        public static Level Level(this Element element)
        {
            return element.Document.GetElement(element.LevelId) as Level;
        }
    }
}
