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

        public ParameterInfo()
        {
        }

        /// <summary>
        /// A parameter whose caption is looked up by a localization key.
        /// </summary>
        public ParameterInfo(string name, StorageType storageType, string captionKey) : this(name, storageType)
        {
            CaptionKey = captionKey;
        }

        /// <summary>
        /// Describes an element's parameter: its name, storage, built-in id and, for a shared one, its GUID.
        /// </summary>
        public ParameterInfo(Parameter parameter, bool instance) : this(parameter.Definition.Name, parameter.StorageType)
        {
            ParameterId = (long)parameter.Definition.BuiltInParameter;
            Uid = parameter.IsShared ? parameter.GUID.ToString() : null;
            Instance = instance;
        }

        public string CaptionKey { get; set; }
        public long ParameterId { get; set; }
        public bool Instance { get; set; }

        /// <summary>
        /// The built-in parameter the column shows, and the name of the parameter group it is
        /// listed under.
        /// </summary>
        public BuiltInParameter BuiltinParam { get; set; } = BuiltInParameter.INVALID;
        public string Group { get; set; }
    }
}
