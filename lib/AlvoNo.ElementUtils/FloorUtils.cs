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

        /// <summary>
        /// The floor types of the document.
        /// </summary>
        public static List<Element> FloorTypes(Document document)
        {
            return new FilteredElementCollector(document).OfClass(typeof(FloorType)).ToElements().ToList();
        }

        /// <summary>
        /// A small square floor of the first floor type on the lowest level, made only to read the
        /// parameters floors carry; the caller deletes it.
        /// </summary>
        public static Floor CreateDummyFloor(Document document)
        {
            Element floorType = FloorTypes(document).FirstOrDefault();
            Level level = new FilteredElementCollector(document).OfClass(typeof(Level)).Cast<Level>().OrderBy(l => l.Elevation).FirstOrDefault();
            if (floorType == null || level == null)
            {
                return null;
            }
            var corners = new[] { new XYZ(0, 0, level.Elevation), new XYZ(1, 0, level.Elevation), new XYZ(1, 1, level.Elevation), new XYZ(0, 1, level.Elevation) };
            var loop = CurveLoop.Create(corners.Select((c, i) => (Curve)Line.CreateBound(c, corners[(i + 1) % corners.Length])).ToList());
            return Floor.Create(document, new List<CurveLoop> { loop }, floorType.Id, level.Id);
        }
    }
}
