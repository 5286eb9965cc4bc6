// Stand-in for Revit's Autodesk.Revit.DB.Location: where an element is placed (a point or a curve).
namespace Autodesk.Revit.DB
{
    public class Location
    {
    }
}
