namespace AlvoNo.SplitExtentions.Enums
{
    /// <summary>
    /// A side of a panel's frame.
    /// </summary>
    public enum FrameSide
    {
        Top,
        Bottom,
        Left,
        Right
    }
}
