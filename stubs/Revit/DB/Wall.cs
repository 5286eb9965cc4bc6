// Stand-in for Revit's Autodesk.Revit.DB.Wall: a wall along its location line (the wall's centre
// line), with the parameter that marks it structural.
namespace Autodesk.Revit.DB
{
    public class Wall : HostObject
    {
        public Wall(Document document, Curve locationLine, WallType wallType, bool structural) : base(document)
        {
            Category = new Category(BuiltInCategory.OST_Walls);
            Location = new LocationCurve(locationLine);
            WallType = wallType;
            TypeId = wallType.Id;
            AddParameter("Structural", StorageType.Integer, structural ? 1 : 0, BuiltInParameter.WALL_STRUCTURAL_SIGNIFICANT);
        }

        public WallType WallType { get; }
        public double Width => WallType.Width;
    }
}
