// Stand-in for Revit's Autodesk.Revit.DB.WallKind.
namespace Autodesk.Revit.DB
{
    public enum WallKind
    {
        Basic = 0,
        Curtain = 1,
    }
}
