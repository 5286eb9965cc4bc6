// Stand-in for Revit's Autodesk.Revit.DB.CurveElement: an element drawn along a curve in a view.
namespace Autodesk.Revit.DB
{
    public class CurveElement : Element
    {
        public CurveElement(Document document, Curve curve, BuiltInCategory category) : base(document)
        {
            GeometryCurve = curve;
            Category = new Category(category);
            Location = new LocationCurve(curve);
        }

        public Curve GeometryCurve { get; set; }
    }
}
