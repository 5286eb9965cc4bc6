// Stand-in for Revit's Autodesk.Revit.DB.GraphicsStyleType: projection or cut style.
namespace Autodesk.Revit.DB
{
    public enum GraphicsStyleType
    {
        Projection = 1,
        Cut = 2
    }
}
