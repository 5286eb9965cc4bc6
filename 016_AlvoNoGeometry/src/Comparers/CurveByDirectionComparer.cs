using Autodesk.Revit.DB;
using System.Collections.Generic;

namespace AlvoNo.Geometry.Comparers
{
    /// <summary>
    /// Orders curves by where their middle points lie along a direction.
    /// </summary>
    public class CurveByDirectionComparer : IComparer<Curve>
    {
        private readonly XYZ_ByDirectionComparer _pointComparer;

        public CurveByDirectionComparer(XYZ direction)
        {
            _pointComparer = new XYZ_ByDirectionComparer(direction);
        }

        public int Compare(Curve x, Curve y) => _pointComparer.Compare(x.GetMiddlePointOfCurve(), y.GetMiddlePointOfCurve());
    }
}
