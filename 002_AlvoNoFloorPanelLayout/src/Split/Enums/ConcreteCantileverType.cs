/*
 * Lists a cantilever's side as Top, Right, Bottom or Left; Undefined is zero, the default.
 */
namespace AlvoNo.FloorPanelLayout.Split.Enums
{
    public enum ConcreteCantileverType
    {
        Undefined,
        Top,
        Right,
        Bottom,
        Left
    }
}
