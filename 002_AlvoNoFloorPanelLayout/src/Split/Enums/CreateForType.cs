namespace AlvoNo.FloorPanelLayout.Split.Enums
{
    /// <summary>
    /// What panel floors are created or deleted for: the side of one picked layout curve, or every panel.
    /// </summary>
    public enum CreateForType
    {
        SidePanel,
        AllPanels
    }
}
