namespace AlvoNo.SplitExtentions.Enums
{
    /// <summary>
    /// The orientation of panel cuts: panels run left to right, or the layout is turned a quarter turn.
    /// </summary>
    public enum SplitDirection
    {
        LeftRight,
        Vertical
    }
}
