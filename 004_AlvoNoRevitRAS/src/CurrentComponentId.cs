namespace AlvoNo.Revit.RAS
{
    /// <summary>
    /// The id of this add-in's component in the installed package.
    /// </summary>
    internal static class CurrentComponentId
    {
        public const string Id = "RAS";
    }
}
