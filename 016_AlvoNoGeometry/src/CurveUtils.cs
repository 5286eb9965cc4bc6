using Autodesk.Revit.DB;

namespace AlvoNo.Geometry
{
    public static class CurveUtils
    {
        /// <summary>
        /// The start (0) or end (1) point of the curve.
        /// </summary>
        public static XYZ GetEndPoint(Curve curve, int index)
        {
            return curve.GetEndPoint(index);
        }

        /// <summary>
        /// The arc from the first point to the second through the third.
        /// </summary>
        public static Arc NewArc(XYZ end0, XYZ end1, XYZ pointOnArc)
        {
            return Arc.Create(end0, end1, pointOnArc);
        }
    }
}
