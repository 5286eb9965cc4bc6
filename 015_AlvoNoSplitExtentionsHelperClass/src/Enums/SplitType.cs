namespace AlvoNo.SplitExtentions.Enums
{
    /// <summary>
    /// How a side is cut into panels: panels running lengthwise from bottom to top, side by side
    /// left to right (precast panels spanning between supports), or panels split by width, one
    /// above the other.
    /// </summary>
    public enum SplitType
    {
        Width,
        Length
    }
}
