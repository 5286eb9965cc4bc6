using Autodesk.Revit.DB;
using System.Collections.Generic;

namespace AlvoNo.Geometry.Comparers
{
    /// <summary>
    /// Orders points along a direction (their projections on it); reversed orders them against it.
    /// </summary>
    public class XYZ_ByDirectionComparer : IComparer<XYZ>
    {
        private readonly XYZ _direction;
        private readonly bool _reversed;

        public XYZ_ByDirectionComparer(XYZ direction, bool reversed = false)
        {
            _direction = direction.Normalize();
            _reversed = reversed;
        }

        public int Compare(XYZ x, XYZ y)
        {
            var difference = x.DotProduct(_direction) - y.DotProduct(_direction);
            if (System.Math.Abs(difference) <= PointUtils.Tolerance)
            {
                return 0;
            }
            return (difference < 0 ? -1 : 1) * (_reversed ? -1 : 1);
        }
    }
}
