// Stand-in for Revit's Autodesk.Revit.DB.SketchPlane: a plane element model curves are drawn on.
namespace Autodesk.Revit.DB
{
    public class SketchPlane : Element
    {
        private SketchPlane(Document document) : base(document) { }

        public static SketchPlane Create(Document document, Plane plane) => new SketchPlane(document);
    }
}
