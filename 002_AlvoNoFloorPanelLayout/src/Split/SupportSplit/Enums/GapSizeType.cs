/*
 * Gap size is Fixed (1) or Infinity (2), so the default zero matches neither.
 */
namespace AlvoNo.FloorPanelLayout.Split.SupportSplit.Enums
{
    public enum GapSizeType
    {
        Fixed = 1,
        Infinity = 2
    }
}
