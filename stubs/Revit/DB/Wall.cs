// Stand-in for Revit's Autodesk.Revit.DB.Wall: a wall along its location line (the wall's centre
// line) on a level, with the parameter that marks it structural.
namespace Autodesk.Revit.DB
{
    public class Wall : HostObject
    {
        private double? _width;

        public Wall(Document document, Curve curve, Level level) : base(document)
        {
            Category = new Category(BuiltInCategory.OST_Walls);
            Location = new LocationCurve(curve);
            LevelId = level?.Id ?? ElementId.InvalidElementId;
        }

        public Wall(Document document, Curve locationLine, WallType wallType, bool structural) : this(document, locationLine, (Level)null)
        {
            WallType = wallType;
            TypeId = wallType.Id;
            AddParameter("Structural", StorageType.Integer, structural ? 1 : 0, BuiltInParameter.WALL_STRUCTURAL_SIGNIFICANT);
        }

        /// <summary>The width set on the wall, else its type's.</summary>
        public double Width
        {
            get => _width ?? WallType?.Width ?? 0;
            set => _width = value;
        }

        public WallType WallType { get; set; }

        /// <summary>The direction the exterior side (the type's first layer) faces: to the right of the location line.</summary>
        public XYZ Orientation
        {
            get
            {
                var c = ((LocationCurve)Location).Curve;
                var d = (c.GetEndPoint(1) - c.GetEndPoint(0)).Normalize();
                return new XYZ(d.Y, -d.X, 0);
            }
        }

        /// <summary>
        /// A straight wall's body: its width around the location line, from its level (plus its
        /// base offset) up its unconnected height; none without a height.
        /// </summary>
        public override GeometryElement get_Geometry(Options options)
        {
            var line = (Location as LocationCurve)?.Curve;
            double height = get_Parameter(BuiltInParameter.WALL_USER_HEIGHT_PARAM)?.AsDouble() ?? 0;
            if (line == null || height <= 0 || Width <= 0)
                return new GeometryElement(new GeometryObject[0]);
            var p = line.GetEndPoint(0);
            var q = line.GetEndPoint(1);
            var along = new XYZ(q.X - p.X, q.Y - p.Y, 0).Normalize();
            var side = new XYZ(-along.Y, along.X, 0) * (Width / 2);
            double bottom = ((Document.GetElement(LevelId) as Level)?.Elevation ?? 0) + (get_Parameter(BuiltInParameter.WALL_BASE_OFFSET)?.AsDouble() ?? 0);
            var plan = new[] { p - side, q - side, q + side, p + side };
            return new GeometryElement(new GeometryObject[] { BooleanOperationsUtils.ToSolid(plan, bottom, bottom + height) });
        }
    }
}
