// Stand-in for Revit's Autodesk.Revit.DB.DisplayUnit: the document's unit system.
namespace Autodesk.Revit.DB
{
    public enum DisplayUnit
    {
        IMPERIAL = 1,
        METRIC = 2,
    }
}
