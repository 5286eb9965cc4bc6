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
    }
}
