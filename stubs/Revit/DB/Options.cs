// Stand-in for Revit's Autodesk.Revit.DB.Options: how an element's geometry is read.
namespace Autodesk.Revit.DB
{
    public class Options
    {
        public bool ComputeReferences { get; set; }
        public ViewDetailLevel DetailLevel { get; set; }
    }
}
