// Stand-in for Revit's Autodesk.Revit.DB.ModelCurve: a model line or arc (also area boundary lines).
namespace Autodesk.Revit.DB
{
    public class ModelCurve : CurveElement
    {
        public ModelCurve(Document document, Curve curve, BuiltInCategory category) : base(document, curve, category) { }

        internal ModelCurve(Document document, Curve curve, SketchPlane sketchPlane) : base(document, curve, sketchPlane) { }
    }
}
