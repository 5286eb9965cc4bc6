// Stand-in for Revit's Autodesk.Revit.DB.FamilyInstance: a placed family: a point-based one (door,
// window, hole) or a line-based one (a beam) along its location curve.
namespace Autodesk.Revit.DB
{
    public class FamilyInstance : Instance
    {
        public FamilyInstance(Document document, BuiltInCategory category, XYZ point) : base(document)
        {
            Category = new Category(category);
            Location = new LocationPoint(point);
        }

        public FamilyInstance(Document document, FamilySymbol symbol, Curve locationLine, BuiltInCategory category) : base(document)
        {
            Symbol = symbol;
            TypeId = symbol?.Id ?? ElementId.InvalidElementId;
            Category = new Category(category);
            Location = locationLine == null ? null : new LocationCurve(locationLine);
        }

        public Element Host { get; set; }

        public XYZ FacingOrientation { get; } = XYZ.BasisY;

        public FamilySymbol Symbol { get; }
        public ElementId StructuralMaterialId { get; } = ElementId.InvalidElementId;
        public XYZ HandOrientation { get; set; }

        /// <summary>The room on each side of a door or window, and the room around other instances.</summary>
        public Architecture.Room FromRoom { get; set; }
        public Architecture.Room ToRoom { get; set; }
        public Architecture.Room Room => Location is LocationPoint lp ? Document.GetRoomAtPoint(lp.Point) : null;

        public Architecture.Room get_FromRoom(Phase phase) => FromRoom;
        public Architecture.Room get_ToRoom(Phase phase) => ToRoom;
        public Architecture.Room get_Room(Phase phase) => Location is LocationPoint lp ? Document.GetRoomAtPoint(lp.Point, phase) : null;

        /// <summary>The space around the instance, if any.</summary>
        public Mechanical.Space Space => Location is LocationPoint lp ? Document.GetSpaceAtPoint(lp.Point) : null;

        /// <summary>A point-based instance's box is its insertion point; others have none.</summary>
        public override BoundingBoxXYZ get_BoundingBox(View view) =>
            Location is LocationPoint lp ? new BoundingBoxXYZ { Min = lp.Point, Max = lp.Point } : null;

        public Structure.StructuralMaterialType StructuralMaterialType { get; set; } = Structure.StructuralMaterialType.Undefined;

        /// <summary>At coarse detail a line-based instance is drawn as its location line, its ends referenced; no other geometry.</summary>
        public override GeometryElement get_Geometry(Options options)
        {
            if (options.DetailLevel != ViewDetailLevel.Coarse || !(Location is LocationCurve location))
                return null;
            var stick = location.Curve.Clone();
            stick.EndReferences = new[] { new Reference(this, stick.GetEndPoint(0)), new Reference(this, stick.GetEndPoint(1)) };
            return new GeometryElement(new GeometryObject[] { stick });
        }
    }
}
