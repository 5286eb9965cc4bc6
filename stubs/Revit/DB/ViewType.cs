// Stand-in for Revit's Autodesk.Revit.DB.ViewType.
namespace Autodesk.Revit.DB
{
    public enum ViewType
    {
        Undefined = 0,
        FloorPlan = 1,
        AreaPlan = 116,
    }
}
