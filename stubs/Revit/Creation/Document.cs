// Stand-in for Revit's Autodesk.Revit.Creation.Document: the factory of a document's new elements
// (Document.Create): dimensions; rooms and spaces, which take the document's boundary region (on
// their level) around their point and the document's last phase (or the given one); area
// boundary lines and areas.
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Mechanical;

namespace Autodesk.Revit.Creation
{
    public class Document
    {
        private readonly Autodesk.Revit.DB.Document _document;

        internal Document(Autodesk.Revit.DB.Document document) { _document = document; }

        public Dimension NewDimension(View view, Line line, ReferenceArray references, DimensionType dimensionType)
        {
            var dimension = new Dimension(_document, view, line, references);
            if (dimensionType != null)
                dimension.DimensionType = dimensionType;
            return dimension;
        }

        public ModelCurve NewModelCurve(Curve curve, SketchPlane sketchPlane) => new ModelCurve(_document, curve, sketchPlane);

        public Opening NewOpening(Element host, CurveArray profile, bool perpendicularFace) => new Opening(_document, host, profile);

        /// <summary>A point-based family instance hosted by the element, its X axis along the reference direction.</summary>
        public FamilyInstance NewFamilyInstance(XYZ location, FamilySymbol symbol, XYZ referenceDirection, Element host, Autodesk.Revit.DB.Structure.StructuralType structuralType)
        {
            var instance = new FamilyInstance(_document, symbol, null, symbol?.Category?.BuiltInCategory ?? BuiltInCategory.OST_GenericModel)
            {
                Host = host,
                HandOrientation = referenceDirection
            };
            instance.Location = new LocationPoint(location);
            symbol?.Family?.AddInstanceParameters(instance);
            return instance;
        }

        /// <summary>A line-based family instance along the line on the level.</summary>
        public FamilyInstance NewFamilyInstance(Line line, FamilySymbol symbol, Level level, Autodesk.Revit.DB.Structure.StructuralType structuralType)
        {
            var instance = new FamilyInstance(_document, symbol, line, symbol?.Category?.BuiltInCategory ?? BuiltInCategory.OST_GenericModel)
            {
                LevelId = level?.Id ?? ElementId.InvalidElementId
            };
            symbol?.Family?.AddInstanceParameters(instance);
            return instance;
        }

        public Room NewRoom(Level level, UV point) => Place(new Room(_document, level, ToXYZ(level, point)), level, null);

        /// <summary>An unplaced room of the phase (no level, no location).</summary>
        public Room NewRoom(Phase phase) => Place(new Room(_document, null, null), null, phase);

        public Space NewSpace(Level level, UV point) => Place(new Space(_document, level, ToXYZ(level, point)), level, null);

        public Space NewSpace(Level level, Phase phase, UV point) => Place(new Space(_document, level, ToXYZ(level, point)), level, phase);

        public ModelCurve NewAreaBoundaryLine(SketchPlane sketchPlane, Curve curve, ViewPlan areaView)
        {
            var line = curve is Line l ? new ModelLine(_document, l, BuiltInCategory.OST_AreaSchemeLines) : new ModelCurve(_document, curve, BuiltInCategory.OST_AreaSchemeLines);
            line.OwnerViewId = areaView?.Id ?? ElementId.InvalidElementId;
            return line;
        }

        /// <summary>
        /// An area of the area plan at the point, bounded by the smallest closed loop of the plan's
        /// area boundary lines around it (none: unbounded).
        /// </summary>
        public Area NewArea(ViewPlan areaView, UV point)
        {
            var area = new Area(_document, areaView?.GenLevel, ToXYZ(areaView?.GenLevel, point));
            area.OwnerViewId = areaView?.Id ?? ElementId.InvalidElementId;
            var lines = _document.Elements.OfType<ModelCurve>().Where(c => c.OwnerViewId == area.OwnerViewId && c.GeometryCurve is Line).Select(c => c.GeometryCurve).ToList();
            var loop = Loops(lines).Where(l => Contains(l, ((LocationPoint)area.Location).Point))
                .OrderBy(l => System.Math.Abs(l.Sum(c => c.GetEndPoint(0).X * c.GetEndPoint(1).Y - c.GetEndPoint(1).X * c.GetEndPoint(0).Y))).FirstOrDefault();
            if (loop != null)
                area.BoundaryLoops.Add(loop);
            return area;
        }

        // Closed chains of lines joined end to end (a line may be walked either way round).
        private static System.Collections.Generic.List<System.Collections.Generic.IList<Curve>> Loops(System.Collections.Generic.List<Curve> lines)
        {
            var loops = new System.Collections.Generic.List<System.Collections.Generic.IList<Curve>>();
            var unused = new System.Collections.Generic.List<Curve>(lines);
            while (unused.Count > 0)
            {
                var chain = new System.Collections.Generic.List<Curve> { unused[0] };
                unused.RemoveAt(0);
                XYZ start = chain[0].GetEndPoint(0), end = chain[0].GetEndPoint(1);
                while (!end.IsAlmostEqualTo(start, 1e-6))
                {
                    var next = unused.FirstOrDefault(c => c.GetEndPoint(0).IsAlmostEqualTo(end, 1e-6) || c.GetEndPoint(1).IsAlmostEqualTo(end, 1e-6));
                    if (next == null)
                        break;
                    unused.Remove(next);
                    if (!next.GetEndPoint(0).IsAlmostEqualTo(end, 1e-6))
                        next = next.CreateReversed();
                    chain.Add(next);
                    end = next.GetEndPoint(1);
                }
                if (end.IsAlmostEqualTo(start, 1e-6))
                    loops.Add(chain);
            }
            return loops;
        }

        private T Place<T>(T element, Level level, Phase phase) where T : SpatialElement
        {
            phase ??= _document.Phases.Cast<Phase>().LastOrDefault();
            if (phase != null)
                element.get_Parameter(BuiltInParameter.ROOM_PHASE_ID).Set(phase.Id);
            if (level != null && element.Location is LocationPoint lp)
            {
                var region = _document.BoundaryRegions.FirstOrDefault(r => r.Key == level.Id && Contains(r.Value, lp.Point));
                if (region.Value != null)
                    element.BoundaryLoops.Add(region.Value.ToList());
            }
            return element;
        }

        private static bool Contains(System.Collections.Generic.IList<Curve> loop, XYZ p)
        {
            bool inside = false;
            foreach (var c in loop)
            {
                XYZ a = c.GetEndPoint(0), b = c.GetEndPoint(1);
                if ((a.Y > p.Y) != (b.Y > p.Y) && p.X < (b.X - a.X) * (p.Y - a.Y) / (b.Y - a.Y) + a.X)
                    inside = !inside;
            }
            return inside;
        }

        private static XYZ ToXYZ(Level level, UV point) => point == null ? null : new XYZ(point.U, point.V, level?.Elevation ?? 0);

        /// <summary>An unplaced space of the phase (no level, no location).</summary>
        public Space NewSpace(Phase phase) => Place(new Space(_document, null, null), null, phase);
    }
}
