// Stand-in for Revit's Autodesk.Revit.DB.ModelLine: a straight model curve.
namespace Autodesk.Revit.DB
{
    public class ModelLine : ModelCurve
    {
        public ModelLine(Document document, Line line, BuiltInCategory category) : base(document, line, category) { }
    }
}
