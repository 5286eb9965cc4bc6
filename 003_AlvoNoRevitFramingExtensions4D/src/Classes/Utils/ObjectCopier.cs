using AlvoNo.Utilities.SerializationUtils;

namespace AlvoNo.Revit.FramingExtensions4D.Classes.Utils;
public static class ObjectCopier {
    /// <summary>
    /// A deep copy made by XML serialization; null for null.
    /// </summary>
    public static T CloneXML<T>(T source) {
        if (source == null) {
            return default;
        }
        return (T)Serializer.DeserializeXml(Serializer.SerializeXml(source), typeof(T), true);
    }
}
