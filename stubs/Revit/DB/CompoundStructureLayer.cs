// Stand-in for Revit's Autodesk.Revit.DB.CompoundStructureLayer: one layer (width in feet).
namespace Autodesk.Revit.DB
{
    public class CompoundStructureLayer
    {
        public CompoundStructureLayer(double width) { Width = width; }

        public double Width { get; set; }
    }
}
