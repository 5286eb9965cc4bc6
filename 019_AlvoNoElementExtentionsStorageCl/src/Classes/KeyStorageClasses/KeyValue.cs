namespace AlvoNo.ElementExtentions.Classes.KeyStorageClasses
{
    /// <summary>
    /// Additional key storage of an element.
    /// </summary>
    public class KeyValue
    {
    }
}
