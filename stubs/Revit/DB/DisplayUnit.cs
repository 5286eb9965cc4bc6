// Stand-in for Revit's Autodesk.Revit.DB.DisplayUnit: the unit system a document shows its values in.
namespace Autodesk.Revit.DB
{
    public enum DisplayUnit
    {
        IMPERIAL = 0,
        METRIC = 1,
    }
}
