// Stand-in for Revit's Autodesk.Revit.DB.Floor: a floor slab on a level (its box set by the test).
namespace Autodesk.Revit.DB
{
    public class Floor : CeilingAndFloor
    {
        public Floor(Document document, Level level) : base(document)
        {
            Category = new Category(BuiltInCategory.OST_Floors);
            LevelId = level?.Id ?? ElementId.InvalidElementId;
        }
    }
}
