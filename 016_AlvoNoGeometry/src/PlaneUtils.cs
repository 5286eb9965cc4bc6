using Autodesk.Revit.DB;

namespace AlvoNo.Geometry
{
    public static class PlaneUtils
    {
        /// <summary>
        /// The plane spanned by the two vectors through the origin.
        /// </summary>
        public static Plane NewPlane(XYZ xVector, XYZ yVector, XYZ origin)
        {
            return Plane.CreateByNormalAndOrigin(xVector.CrossProduct(yVector).Normalize(), origin);
        }

        public static SketchPlane NewSketchPlane(Document document, Plane plane)
        {
            return SketchPlane.Create(document, plane);
        }
    
        public static Plane NewPlane(XYZ normal, XYZ origin)
        {
            return Plane.CreateByNormalAndOrigin(normal, origin);
        }

        /// <summary>
        /// The point projected perpendicularly onto the plane.
        /// </summary>
        public static XYZ PointProjectionOnPlane(this Plane plane, XYZ point)
        {
            return point - plane.Normal * (point - plane.Origin).DotProduct(plane.Normal);
        }

        public static bool IsPointOnPlane(XYZ point, Plane plane)
        {
            return System.Math.Abs((point - plane.Origin).DotProduct(plane.Normal)) <= PointUtils.Tolerance;
        }

        /// <summary>
        /// Whether the point lies on the side of the plane its normal points to.
        /// </summary>
        public static bool IsPointInFrontOfPlaneByNormal(XYZ point, Plane plane)
        {
            return (point - plane.Origin).DotProduct(plane.Normal) > PointUtils.Tolerance;
        }
    }
}
