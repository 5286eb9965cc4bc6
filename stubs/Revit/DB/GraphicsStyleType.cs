// Stand-in for Revit's Autodesk.Revit.DB.GraphicsStyleType: the projection style.
namespace Autodesk.Revit.DB
{
    public enum GraphicsStyleType
    {
        Projection = 1,
    }
}
