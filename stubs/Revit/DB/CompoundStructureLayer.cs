// Stand-in for Revit's Autodesk.Revit.DB.CompoundStructureLayer: one layer of a compound structure.
namespace Autodesk.Revit.DB
{
    public class CompoundStructureLayer
    {
        public CompoundStructureLayer(double width) { Width = width; }

        public double Width { get; set; }
    }
}
