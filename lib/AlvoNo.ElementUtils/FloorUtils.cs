using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace AlvoNo.ElementUtils
{
    public static class FloorUtils
    {
        /// <summary>
        /// The curves of the floor's outer boundary, read from the top face of its geometry.
        /// </summary>
        public static List<Curve> GetFloorBoundaryCurves(this Floor floor)
        {
            foreach (Solid solid in floor.get_Geometry(new Options()).OfType<Solid>())
            {
                foreach (Face face in solid.Faces)
                {
                    if (face is PlanarFace planarFace && planarFace.FaceNormal.Z > 0.999)
                    {
                        return planarFace.GetEdgesAsCurveLoops().First().ToList();
                    }
                }
            }
            return new List<Curve>();
        }
    }
}
