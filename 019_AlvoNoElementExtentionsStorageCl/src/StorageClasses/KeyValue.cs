namespace AlvoNo.ElementExtentions.StorageClasses
{
    /// <summary>
    /// A key and its value, stored in XML.
    /// </summary>
    public class KeyValue
    {
        public KeyValue()
        {
        }

        public KeyValue(string key, string value)
        {
            Key = key;
            Value = value;
        }

        public string Key { get; set; }
        public string Value { get; set; }
    }
}
