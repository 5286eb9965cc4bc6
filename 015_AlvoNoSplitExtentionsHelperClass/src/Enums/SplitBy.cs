namespace AlvoNo.SplitExtentions.Enums
{
    /// <summary>
    /// Where one panel is cut: in its middle, every maximal spacing, an array of spacings centred
    /// on the middle, the middle and an array around it, or one spacing from both ends.
    /// </summary>
    public enum SplitBy
    {
        Middle,
        MaximalSpacing,
        ArrayFromMiddle,
        MiddleAndArray,
        FromBothEnds
    }
}
