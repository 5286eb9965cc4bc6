// Stand-in for Revit's Autodesk.Revit.DB.Wall: a wall placed along a line on a level.
namespace Autodesk.Revit.DB
{
    public class Wall : Element
    {
        public Wall(Document document, Curve curve, Level level) : base(document)
        {
            Category = new Category(BuiltInCategory.OST_Walls);
            Location = new LocationCurve(curve);
            LevelId = level?.Id ?? ElementId.InvalidElementId;
        }

        public double Width { get; set; }

        public WallType WallType { get; set; }

        /// <summary>The wall's exterior direction: its line's direction turned clockwise in plan.</summary>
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
