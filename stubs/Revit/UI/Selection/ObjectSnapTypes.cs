// Stand-in for Revit's Autodesk.Revit.UI.Selection.ObjectSnapTypes: which snaps a point pick uses.
namespace Autodesk.Revit.UI.Selection
{
    [System.Flags]
    public enum ObjectSnapTypes
    {
        None = 0,
    }
}
