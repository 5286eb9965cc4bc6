// Stand-in for Revit's Autodesk.Revit.DB.ViewDetailLevel: the detail level geometry is read at.
namespace Autodesk.Revit.DB
{
    public enum ViewDetailLevel
    {
        Undefined = 0,
        Coarse = 1
    }
}
