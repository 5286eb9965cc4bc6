namespace AlvoNo.SplitExtentions.Enums
{
    /// <summary>
    /// How a side is cut into panels: by panel width (cuts across the left-to-right direction) or
    /// by panel length (cuts across the bottom-to-top direction).
    /// </summary>
    public enum SplitType
    {
        Width,
        Length
    }
}
