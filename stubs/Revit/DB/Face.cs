// Stand-in for Revit's Autodesk.Revit.DB.Face: a bounded surface of an element's geometry.
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public abstract class Face : GeometryObject
    {
        public abstract double Area { get; }
        public Reference Reference { get; internal set; }

        /// <summary>The loops of edges bounding the face, the outer loop first.</summary>
        public abstract IList<CurveLoop> GetEdgesAsCurveLoops();

        /// <summary>The face's point closest to the point, or null when the point lies beside the face.</summary>
        public abstract IntersectionResult Project(XYZ point);

        public abstract SetComparisonResult Intersect(Curve curve, out IntersectionResultArray results);

        public abstract bool IsInside(UV point);
    }
}
