/*
 * Edge kinds are numbered 1 to 4, so the default zero matches no member.
 */
namespace AlvoNo.FloorPanelLayout.Split.SupportSplit.Enums
{
    public enum EdgeType
    {
        Split = 1,
        Link = 2,
        Inner = 3,
        Undefined = 4
    }
}
