using Autodesk.Revit.DB;
using System.Collections.Generic;

namespace AlvoNo.Geometry.Comparers
{
    public class XYZEqualityComparer : IEqualityComparer<XYZ>
    {
        public bool Equals(XYZ x, XYZ y) => x.EqualsXYZ(y);

        // Points equal within the tolerance may differ in their last digits, so all share one hash.
        public int GetHashCode(XYZ obj) => 0;
    }
}
