namespace AlvoNo.ElementExtentions
{
    /// <summary>
    /// What loading a family file did: whether it loaded and why not.
    /// </summary>
    public class LoadFamilyResult
    {
        public bool Loaded { get; set; }

        public string Message { get; set; }
    }
}
