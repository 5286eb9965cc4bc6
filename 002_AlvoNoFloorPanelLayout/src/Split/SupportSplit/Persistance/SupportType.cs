/*
 * Support kinds are None, Boundary and Inner; None is zero, the default.
 */
namespace AlvoNo.FloorPanelLayout.Split.SupportSplit.Persistance
{
    public enum SupportType
    {
        None,
        Boundary,
        Inner
    }
}
