namespace AlvoNo.SplitExtentions.View
{
    /// <summary>
    /// Which parts of the panel split window are shown.
    /// </summary>
    public class PanelWindowVisibility
    {
        public bool SpacingTypeVisible { get; set; } = true;

        /// <summary>
        /// For floors: the spacing kind is shown.
        /// </summary>
        public static PanelWindowVisibility CreateDefaultPanelWindowVisibilityForFloorSplit()
        {
            return new PanelWindowVisibility { SpacingTypeVisible = true };
        }
    }
}
