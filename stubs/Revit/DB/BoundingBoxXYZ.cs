// Stand-in for Revit's Autodesk.Revit.DB.BoundingBoxXYZ: an axis-aligned box.
namespace Autodesk.Revit.DB
{
    public class BoundingBoxXYZ
    {
        public XYZ Min { get; set; } = XYZ.Zero;
        public XYZ Max { get; set; } = XYZ.Zero;
    }
}
