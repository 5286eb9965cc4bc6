// Stand-in for Revit's Autodesk.Revit.DB.CurveElement: an element drawn along a curve with a line style.
namespace Autodesk.Revit.DB
{
    public class CurveElement : Element
    {
        protected CurveElement(Document document, Curve curve, SketchPlane sketchPlane) : base(document)
        {
            GeometryCurve = curve;
            SketchPlane = sketchPlane;
            Category = new Category(BuiltInCategory.OST_Lines);
            Location = new LocationCurve(curve);
        }

        public Curve GeometryCurve { get; private set; }
        public SketchPlane SketchPlane { get; }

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

        private Element _lineStyle;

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
