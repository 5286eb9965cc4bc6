using Autodesk.Revit.DB;

namespace AlvoNo.ElementExtentions
{
    /// <summary>
    /// Describes a parameter: its name, how it stores its value and its unique id. A virtual
    /// parameter stands for a choice in a list and exists on no element.
    /// </summary>
    public class ParameterInfo
    {
        public ParameterInfo(string name, StorageType storageType)
        {
            Name = name;
            StorageType = storageType;
        }

        public string Name { get; set; }
        public StorageType StorageType { get; set; }
        public string Uid { get; set; }
        public bool Virtual { get; set; }
    }
}
