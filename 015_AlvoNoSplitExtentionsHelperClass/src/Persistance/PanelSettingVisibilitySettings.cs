namespace AlvoNo.SplitExtentions.Persistance
{
    /// <summary>
    /// Which parts of the panel settings window are shown; all of them by default.
    /// </summary>
    public class PanelSettingVisibilitySettings
    {
        public bool VisibleGlobalSharedParemeters { get; set; } = true;
        public bool VisibleFloorInsertionSettings { get; set; } = true;
        public bool VisiblePrecastFloorSettings { get; set; } = true;
        public bool VisibleCastInPlaceFloorSettings { get; set; } = true;
        public bool VisibleOffsetFloorSettings { get; set; } = true;
        public bool VisibleInserHolesCheckBox { get; set; } = true;
        public bool VisibleInsertHoleTypes { get; set; } = true;
        public bool VisibleSetSpanDirectionByLengthCheckBox { get; set; } = true;
        public bool CantileversControlVisible { get; set; } = true;
    }
}
