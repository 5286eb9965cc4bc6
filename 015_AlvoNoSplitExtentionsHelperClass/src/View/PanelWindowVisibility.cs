namespace AlvoNo.SplitExtentions.View
{
    /// <summary>
    /// Which parts of the panel split window are shown.
    /// </summary>
    public class PanelWindowVisibility
    {
        public bool SpacingTypeVisible { get; set; } = true;

        public bool FirstPanelWidthVisible { get; set; } = true;

        public bool OrientationVisible { get; set; } = true;

        /// <summary>
        /// For floors: spacing and first panel width, no orientation choice.
        /// </summary>
        public static PanelWindowVisibility CreateDefaultPanelWindowVisibilityForFloorSplit()
        {
            return new PanelWindowVisibility { SpacingTypeVisible = true, FirstPanelWidthVisible = true, OrientationVisible = false };
        }
    }
}
