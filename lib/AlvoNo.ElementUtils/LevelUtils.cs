using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace AlvoNo.ElementUtils
{
    /// <summary>
    /// Levels of a document and of its elements.
    /// </summary>
    public static class LevelUtils
    {
        /// <summary>
        /// The element's level (its LevelId), or null.
        /// </summary>
        public static Level Level(this Element element)
        {
            return element?.Document.GetElement(element.LevelId) as Level;
        }

        public static Level GetLevel(this Element element)
        {
            return Level(element);
        }

        public static List<Level> GetLevelsFromDocument(this Document document)
        {
            return new FilteredElementCollector(document).OfClass(typeof(Level)).Cast<Level>().OrderBy(l => l.Elevation).ToList();
        }

        /// <summary>
        /// The level at the elevation, else the nearest one; with onlyBelow the nearest one at or
        /// below the elevation (the lowest level when none is below).
        /// </summary>
        public static Level GetLevelByElevationOrNearest(double elevation, bool onlyBelow, Document document)
        {
            List<Level> levels = GetLevelsFromDocument(document);
            Level exact = levels.FirstOrDefault(l => Math.Abs(l.Elevation - elevation) < 1e-6);
            if (exact != null)
            {
                return exact;
            }
            if (onlyBelow)
            {
                return levels.LastOrDefault(l => l.Elevation <= elevation) ?? levels.FirstOrDefault();
            }
            return levels.OrderBy(l => Math.Abs(l.Elevation - elevation)).FirstOrDefault();
        }

        /// <summary>
        /// The level above the base elevation nearest to base elevation + height, or null when no
        /// level lies above.
        /// </summary>
        public static Level GetNearestLevel(double baseElevation, double height, Document document)
        {
            return GetLevelsFromDocument(document).Where(l => l.Elevation > baseElevation + 1e-6)
                .OrderBy(l => Math.Abs(l.Elevation - (baseElevation + height))).FirstOrDefault();
        }

        /// <summary>
        /// As GetLevelByElevationOrNearest(elevation, onlyBelow, document), among the given levels
        /// when a list is given. The last two flags are not needed by the stand-alone search.
        /// </summary>
        public static Level GetLevelByElevationOrNearest(double elevation, bool onlyBelow, Document document, List<Level> levels, bool includeLinked, bool showMessage)
        {
            if (levels == null)
            {
                return GetLevelByElevationOrNearest(elevation, onlyBelow, document);
            }
            Level exact = levels.FirstOrDefault(l => Math.Abs(l.Elevation - elevation) < 1e-6);
            if (exact != null)
            {
                return exact;
            }
            List<Level> ordered = levels.OrderBy(l => l.Elevation).ToList();
            return onlyBelow ? ordered.LastOrDefault(l => l.Elevation <= elevation) ?? ordered.FirstOrDefault() : ordered.OrderBy(l => Math.Abs(l.Elevation - elevation)).FirstOrDefault();
        }
    }
}
