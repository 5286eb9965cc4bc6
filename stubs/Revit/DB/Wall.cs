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

        public XYZ Orientation
        {
            get
            {
                var c = ((LocationCurve)Location).Curve;
                var d = (c.GetEndPoint(1) - c.GetEndPoint(0)).Normalize();
                return new XYZ(d.Y, -d.X, 0);
            }
        }
    }
}
