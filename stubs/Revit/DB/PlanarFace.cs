// Stand-in for Revit's Autodesk.Revit.DB.PlanarFace: a flat polygonal face with its outward normal.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class PlanarFace : Face
    {
        private readonly List<XYZ> _corners;

        internal PlanarFace(IList<XYZ> corners, XYZ normal)
        {
            _corners = corners.ToList();
            FaceNormal = normal;
        }

        public XYZ FaceNormal { get; }
        public XYZ Origin => _corners[0];

        public override IList<CurveLoop> GetEdgesAsCurveLoops()
        {
            var loop = new CurveLoop();
            for (int i = 0; i < _corners.Count; i++)
                loop.Append(Line.CreateBound(_corners[i], _corners[(i + 1) % _corners.Count]));
            return new List<CurveLoop> { loop };
        }
    }
}
