using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace AlvoNo.CompoundStructureExtensions.WallInfo
{
    public static class WallCoreInfoUtils
    {
        /// <summary>
        /// The wall's core: a wall without separate finish layers is all core, centred on its
        /// location line.
        /// </summary>
        public static WallCoreInfo Get(Wall wall)
        {
            var locationCurve = (wall.Location as LocationCurve)?.Curve;
            return new WallCoreInfo
            {
                CenterLine = locationCurve?.Clone(),
                CoreWidth = wall.Width,
                TotalLayerWidth = wall.Width,
                Materials = new List<string>()
            };
        }
    }
}
