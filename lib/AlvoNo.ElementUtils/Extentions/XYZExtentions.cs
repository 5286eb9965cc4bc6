using System.Linq;
using Autodesk.Revit.DB;

namespace AlvoNo.ElementUtils
{
    public static class XYZExtentions
    {
        /// <summary>
        /// The highest level of the document at or below the point (the lowest level when the point
        /// is below all).
        /// </summary>
        public static Level GetLevelFromStartPoint(this XYZ point, Document document)
        {
            var levels = new FilteredElementCollector(document).OfClass(typeof(Level)).Cast<Level>().OrderBy(l => l.Elevation).ToList();
            return levels.LastOrDefault(l => l.Elevation <= point.Z + 1e-6) ?? levels.FirstOrDefault();
        }
    }
}
