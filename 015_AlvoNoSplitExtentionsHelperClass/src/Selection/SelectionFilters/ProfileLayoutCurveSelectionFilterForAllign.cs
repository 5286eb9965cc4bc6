using AlvoNo.SplitExtentions.Persistance.Schemas;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;

namespace AlvoNo.SplitExtentions.Selection.SelectionFilters
{
    /// <summary>
    /// Allows a layout curve, whose region's cuts are aligned.
    /// </summary>
    public class ProfileLayoutCurveSelectionFilterForAllign : ISelectionFilter
    {
        private readonly LayoutCurvePersistanceSchema _schema;

        public ProfileLayoutCurveSelectionFilterForAllign(LayoutCurvePersistanceSchema schema)
        {
            _schema = schema;
        }

        public bool AllowElement(Element element)
        {
            return (element is CurveElement || element?.Location is LocationCurve) && _schema.HasInfo(element);
        }

        public bool AllowReference(Reference reference, XYZ position)
        {
            return false;
        }
    }
}
