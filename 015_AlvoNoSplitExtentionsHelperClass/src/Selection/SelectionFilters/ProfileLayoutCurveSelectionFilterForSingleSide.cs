using AlvoNo.SplitExtentions.Persistance.Schemas;

namespace AlvoNo.SplitExtentions.Selection.SelectionFilters
{
    /// <summary>
    /// Allows a layout curve, whose side is meant (any layout curve, as for aligning).
    /// </summary>
    public class ProfileLayoutCurveSelectionFilterForSingleSide : ProfileLayoutCurveSelectionFilterForAllign
    {
        public ProfileLayoutCurveSelectionFilterForSingleSide(LayoutCurvePersistanceSchema schema) : base(schema)
        {
        }
    }
}
