using AlvoNo.SplitExtentions.Persistance.Schemas;

namespace AlvoNo.SplitExtentions.Selection.SelectionFilters
{
    /// <summary>
    /// Allows a layout curve, whose region's panels are changed (any layout curve, as for aligning).
    /// </summary>
    public class ProfileLayoutCurveSelectionFilterForRegionModify : ProfileLayoutCurveSelectionFilterForAllign
    {
        public ProfileLayoutCurveSelectionFilterForRegionModify(LayoutCurvePersistanceSchema schema) : base(schema)
        {
        }
    }
}
