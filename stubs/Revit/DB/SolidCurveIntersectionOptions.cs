// Stand-in for Revit's Autodesk.Revit.DB.SolidCurveIntersectionOptions: how a solid is intersected
// with a curve; the stand-in knows only Revit's default, the segments inside the solid.
namespace Autodesk.Revit.DB
{
    public class SolidCurveIntersectionOptions
    {
    }
}
