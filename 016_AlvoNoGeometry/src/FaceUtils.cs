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

        /// <summary>
        /// The face's edge loops, each followed by its reversed copy, so callers find a loop of
        /// either orientation.
        /// </summary>
        public static List<CurveLoop> GetCurveLoopListWithReverse(Document document, Face face)
        {
            var loops = new List<CurveLoop>();
            foreach (CurveLoop loop in face.GetEdgesAsCurveLoops())
            {
                loops.Add(loop);
                loops.Add(CurveLoop.Create(loop.Reverse().Select(c => c.CreateReversed()).ToList()));
            }
            return loops;
        }

        /// <summary>
        /// The curves of the face's outer edge loop.
        /// </summary>
        public static List<Curve> GetLinesCurvesFromFace(Autodesk.Revit.ApplicationServices.Application application, Face face)
        {
            return face.GetEdgesAsCurveLoops().FirstOrDefault()?.ToList() ?? new List<Curve>();
        }
    }
}
