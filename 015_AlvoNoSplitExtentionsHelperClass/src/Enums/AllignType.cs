namespace AlvoNo.SplitExtentions.Enums
{
    /// <summary>
    /// How panel cuts are aligned: to one element's start, centred between two elements, or to one
    /// element panel by panel.
    /// </summary>
    public enum AllignType
    {
        ByOne,
        Centers,
        OneByOne
    }
}
