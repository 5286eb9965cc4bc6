// Stand-in for Revit's Autodesk.Revit.DB.ViewType.
namespace Autodesk.Revit.DB
{
    public enum ViewType
    {
        Undefined = 0,
        FloorPlan = 1,
        EngineeringPlan = 2,
        AreaPlan = 116,
        CeilingPlan = 3,
        Elevation = 4,
        Section = 117,
        ThreeD = 4 + 100,
        DrawingSheet = 6,
    }
}
