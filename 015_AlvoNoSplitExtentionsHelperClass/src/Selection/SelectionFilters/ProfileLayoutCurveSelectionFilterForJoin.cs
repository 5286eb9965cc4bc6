using AlvoNo.SplitExtentions.Persistance.Schemas;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;

namespace AlvoNo.SplitExtentions.Selection.SelectionFilters
{
    /// <summary>
    /// Allows a cut between two panels (not a region's border), to join them.
    /// </summary>
    public class ProfileLayoutCurveSelectionFilterForJoin : ISelectionFilter
    {
        private readonly LayoutCurvePersistanceSchema _schema;

        public ProfileLayoutCurveSelectionFilterForJoin(LayoutCurvePersistanceSchema schema)
        {
            _schema = schema;
        }

        public bool AllowElement(Element element)
        {
            return (element is CurveElement || element?.Location is LocationCurve) && _schema.HasInfo(element) && !_schema.Load(element).IsRegionCurve;
        }

        public bool AllowReference(Reference reference, XYZ position)
        {
            return false;
        }
    }
}
