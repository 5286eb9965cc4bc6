// Stand-in for Revit's Autodesk.Revit.DB.CurveElement: an element drawn along a curve (in a view or
// on a sketch plane) with a line style.
namespace Autodesk.Revit.DB
{
    public class CurveElement : Element
    {
        private Element _lineStyle;

        public CurveElement(Document document, Curve curve, BuiltInCategory category) : base(document)
        {
            GeometryCurve = curve;
            Category = new Category(category);
            Location = new LocationCurve(curve);
        }

        protected CurveElement(Document document, Curve curve, SketchPlane sketchPlane) : this(document, curve, BuiltInCategory.OST_Lines)
        {
        }

        public Curve GeometryCurve { get; set; }

        /// <summary>The line style (a GraphicsStyle); changing it is undone with the transaction.</summary>
        public Element LineStyle
        {
            get => _lineStyle;
            set
            {
                var old = _lineStyle;
                _lineStyle = value;
                Document?.RecordUndo(() => _lineStyle = old);
            }
        }

        /// <summary>Moves the element onto the curve (undone with the transaction).</summary>
        public void SetGeometryCurve(Curve curve, bool overrideJoins)
        {
            var old = GeometryCurve;
            GeometryCurve = curve;
            Location = new LocationCurve(curve);
            Document?.RecordUndo(() => { GeometryCurve = old; Location = new LocationCurve(old); });
        }
    }
}
