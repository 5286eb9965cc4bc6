using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using AlvoNo.Utilities.AppDomainUtils;

namespace AlvoNo.Revit.Extentions.Common.Controls.DataSerializations;

/// <summary>
/// The browser's fields and groups; the user's choice among them is stored in the user data folder
/// under the serialization name.
/// </summary>
public class ElementFilter
{
    public List<Field> Fields { get; set; } = new List<Field>();
    public List<Group> Groups { get; set; } = new List<Group>();

    [XmlIgnore]
    public string SerializationName { get; set; } = "";

    /// <summary>
    /// The stored selection, or null when none is stored.
    /// </summary>
    public ElementFilterSelected DeserializeSelected()
    {
        if (string.IsNullOrEmpty(SerializationName))
        {
            return null;
        }
        return ApplicationData.DeserializeXml(typeof(ElementFilterSelected), SerializationName) as ElementFilterSelected;
    }

    public void SerializeSelected(ElementFilterSelected selected)
    {
        if (!string.IsNullOrEmpty(SerializationName))
        {
            ApplicationData.SerializeXml(selected, SerializationName);
        }
    }
}
