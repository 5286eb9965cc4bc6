using System.Linq;
using Autodesk.Revit.DB;

namespace AlvoNo.ElementUtils
{
    public static class LevelUtils
    {
        /// <summary>
        /// The level at the elevation, else the nearest one (only those below it when nearestBelowOnly is set, if any).
        /// </summary>
        public static Level GetLevelByElevationOrNearest(double elevation, bool nearestBelowOnly, Document doc)
        {
            var levels = new FilteredElementCollector(doc).OfClass(typeof(Level)).Cast<Level>().ToList();
            var candidates = nearestBelowOnly && levels.Any(l => l.Elevation <= elevation + 1e-9)
                ? levels.Where(l => l.Elevation <= elevation + 1e-9).ToList()
                : levels;
            return candidates.OrderBy(l => System.Math.Abs(l.Elevation - elevation)).FirstOrDefault();
        }
    }
}
