using System.IO;
using System.Xml.Serialization;

namespace AlvoNo.Revit.FramingExtensions4D.Classes.Utils;
public static class ObjectCopier {
    /// <summary>
    /// A deep copy made by XML serialization; null for null.
    /// </summary>
    public static T CloneXML<T>(T source) {
        if (source == null) {
            return default;
        }
        var serializer = new XmlSerializer(typeof(T));
        using var stream = new MemoryStream();
        serializer.Serialize(stream, source);
        stream.Position = 0;
        return (T)serializer.Deserialize(stream);
    }
}
