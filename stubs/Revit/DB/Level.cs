// Stand-in for Revit's Autodesk.Revit.DB.Level: a named storey at an elevation (feet).
namespace Autodesk.Revit.DB
{
    public class Level : Element
    {
        public Level(Document document, double elevation) : base(document)
        {
            Elevation = elevation;
            Category = new Category(BuiltInCategory.OST_Levels);
        }

        public double Elevation { get; set; }
        public double ProjectElevation => Elevation;
    }
}
