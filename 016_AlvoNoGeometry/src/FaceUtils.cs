using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.Linq;

namespace AlvoNo.Geometry
{
    public static class FaceUtils
    {
        /// <summary>
        /// The edges of all the face's loops, the outer loop first.
        /// </summary>
        public static List<Curve> GetEdgesAsCurves(this Face face)
        {
            return face.GetEdgesAsCurveLoops().SelectMany(loop => loop).ToList();
        }

        /// <summary>
        /// The plane of a planar face; null for other faces.
        /// </summary>
        public static Plane GetPlane(this Face face)
        {
            var planarFace = face as PlanarFace;
            return planarFace == null ? null : Plane.CreateByNormalAndOrigin(planarFace.FaceNormal, planarFace.Origin);
        }

        /// <summary>
        /// The end points of the face's edges, without repeating a point already listed.
        /// </summary>
        public static List<XYZ> GetPointsOfFaceEadges(this PlanarFace face)
        {
            return face.GetEdgesAsCurves().GetPointsOfCurves();
        }
    }
}
