namespace AlvoNo.Wpf.Styles;

/// <summary>
/// The theme's named colours the element browsers mark cells and rows with.
/// </summary>
public enum ThemeResourceKey
{
    ControlElementContainer_BackColorOnlyReadByParameter,
    ControlElementContainer_BackColorOnlyReadModifyFloorParamNoRoom,
    ControlElementContainer_BackColorOnlyReadModifyFloorParamDiffersFromRoom,
    ControlElementContainer_BackColorOnlyReadPlaceFloorParamEqualsRoom,
    TableRedMarkColor,
    TableGreenMarkColor,
    TableOrangeMarkColor,
}
