// Stand-in for Revit's Autodesk.Revit.DB.Location: where an element sits in the model.
namespace Autodesk.Revit.DB
{
    public class Location
    {
    }
}
