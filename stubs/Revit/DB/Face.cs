// Stand-in for Revit's Autodesk.Revit.DB.Face: a bounded face of a solid.
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public abstract class Face : GeometryObject
    {
        public abstract IList<CurveLoop> GetEdgesAsCurveLoops();
    }
}
