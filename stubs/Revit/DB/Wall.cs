// Stand-in for Revit's Autodesk.Revit.DB.Wall: a straight wall along its location line, as wide
// as its type, from its base level up its unconnected height.
namespace Autodesk.Revit.DB
{
    public class Wall : HostObject
    {
        public Wall(Document document) : base(document)
        {
            Category = new Category(BuiltInCategory.OST_Walls);
        }

        public WallType WallType
        {
            get => Document.GetElement(TypeId) as WallType;
            set => TypeId = value?.Id ?? ElementId.InvalidElementId;
        }

        public double Width => WallType?.Width ?? 0;
        public bool Flipped { get; set; }
        public XYZ Orientation { get; set; }

        public static Wall Create(Document document, Curve curve, ElementId wallTypeId, ElementId levelId, double height, double offset, bool flip, bool structural)
        {
            var wall = new Wall(document) { TypeId = wallTypeId, LevelId = levelId, Location = new LocationCurve(curve), Flipped = flip };
            wall.Name = document.GetElement(wallTypeId)?.Name ?? "";
            wall.AddParameter("Unconnected Height", StorageType.Double, height, BuiltInParameter.WALL_USER_HEIGHT_PARAM);
            wall.AddParameter("Base Offset", StorageType.Double, offset, BuiltInParameter.WALL_BASE_OFFSET);
            return wall;
        }

        internal override System.Collections.Generic.IEnumerable<GeometryObject> BuildGeometry()
        {
            var line = (Location as LocationCurve)?.Curve;
            if (line == null)
                return new GeometryObject[0];
            var p = line.GetEndPoint(0);
            var q = line.GetEndPoint(1);
            var along = new XYZ(q.X - p.X, q.Y - p.Y, 0).Normalize();
            var side = new XYZ(-along.Y, along.X, 0) * (Width / 2);
            double bottom = ((Document.GetElement(LevelId) as Level)?.Elevation ?? 0) + (get_Parameter(BuiltInParameter.WALL_BASE_OFFSET)?.AsDouble() ?? 0);
            double top = bottom + (get_Parameter(BuiltInParameter.WALL_USER_HEIGHT_PARAM)?.AsDouble() ?? 0);
            var polygon = new[] { p - side, q - side, q + side, p + side };
            return new GeometryObject[] { new Solid(polygon, bottom, top) };
        }
    }
}
