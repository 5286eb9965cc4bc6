using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace AlvoNo.CompoundStructureExtensions.WallInfo
{
    /// <summary>
    /// The structural core of a wall: its centre line, widths (feet) and material names.
    /// </summary>
    public class WallCoreInfo
    {
        public Curve CenterLine { get; set; }

        public double CoreWidth { get; set; }

        public double TotalLayerWidth { get; set; }

        public List<string> Materials { get; set; }
    }
}
