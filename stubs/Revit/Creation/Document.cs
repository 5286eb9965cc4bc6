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

        public Area NewArea(ViewPlan areaView, UV point)
        {
            var area = Place(new Area(_document, areaView?.GenLevel, ToXYZ(areaView?.GenLevel, point)), areaView?.GenLevel, null);
            area.OwnerViewId = areaView?.Id ?? ElementId.InvalidElementId;
            return area;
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
