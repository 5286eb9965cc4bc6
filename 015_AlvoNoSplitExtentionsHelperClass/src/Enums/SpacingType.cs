namespace AlvoNo.SplitExtentions.Enums
{
    /// <summary>
    /// Panels of the maximal spacing (the last one takes the rest), or the length divided into
    /// equal panels no wider than the spacing.
    /// </summary>
    public enum SpacingType
    {
        Max,
        Divide
    }
}
