// Stand-in for Revit's Autodesk.Revit.UI.Selection.ObjectType: what kind of object a pick asks for.
namespace Autodesk.Revit.UI.Selection
{
    public enum ObjectType
    {
        Element = 1,
        PointOnElement = 2,
    }
}
