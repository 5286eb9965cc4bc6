// Stand-in for Revit's Autodesk.Revit.DB.Floor: a slab of a floor type on a level, bounded by planar
// curve loops (the first one outer, the others openings), at an offset from its level.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class Floor : HostObject
    {
        public Floor(Document document) : base(document)
        {
            Category = new Category(BuiltInCategory.OST_Floors);
        }

        /// <summary>The stand-in's boundary: planar loops in model coordinates.</summary>
        public IList<CurveLoop> Boundary { get; set; } = new List<CurveLoop>();

        public FloorType FloorType
        {
            get => Document.GetElement(TypeId) as FloorType;
            set => TypeId = value?.Id ?? ElementId.InvalidElementId;
        }

        public static Floor Create(Document document, IList<CurveLoop> profile, ElementId floorTypeId, ElementId levelId)
        {
            var floor = new Floor(document) { TypeId = floorTypeId, LevelId = levelId, Boundary = profile.ToList() };
            floor.Name = document.GetElement(floorTypeId)?.Name ?? "";
            floor.AddParameter("Height Offset From Level", StorageType.Double, 0.0, BuiltInParameter.FLOOR_HEIGHTABOVELEVEL_PARAM);
            return floor;
        }

        /// <summary>Thickness of the floor's type (feet).</summary>
        internal double Thickness => FloorType?.get_Parameter(BuiltInParameter.FLOOR_ATTR_DEFAULT_THICKNESS_PARAM)?.AsDouble() ?? 0;

        internal override IEnumerable<GeometryObject> BuildGeometry()
        {
            if (Boundary.Count == 0)
                return new GeometryObject[0];
            double top = ((Document.GetElement(LevelId) as Level)?.Elevation ?? 0)
                + (get_Parameter(BuiltInParameter.FLOOR_HEIGHTABOVELEVEL_PARAM)?.AsDouble() ?? 0);
            var polygon = Boundary[0].Select(c => c.GetEndPoint(0)).ToList();
            return new GeometryObject[] { new Solid(polygon, top - Thickness, top) };
        }

        /// <summary>The ids of the elements hosted by this floor (openings, hosted family instances).</summary>
        public IList<ElementId> FindInserts(bool addRectOpenings, bool includeShadows, bool includeEmbeddedWalls, bool includeSharedEmbeddedInserts) =>
            new FilteredElementCollector(Document).Where(e => (e as FamilyInstance)?.Host == this || (e as Opening)?.Host == this).Select(e => e.Id).ToList();

        /// <summary>The angle (radians, in plan from the X axis) the floor spans in.</summary>
        public double SpanDirectionAngle { get; set; }
    }
}
