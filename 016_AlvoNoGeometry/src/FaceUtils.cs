using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;

namespace AlvoNo.Geometry
{
    public static class FaceUtils
    {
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
        public static List<Curve> GetLinesCurvesFromFace(Application application, Face face)
        {
            return face.GetEdgesAsCurveLoops().FirstOrDefault()?.ToList() ?? new List<Curve>();
        }
    }
}
