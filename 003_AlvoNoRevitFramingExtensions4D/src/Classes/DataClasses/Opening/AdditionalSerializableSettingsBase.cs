using System.Collections.Generic;
using AlvoNo.Utilities.SerializationUtils;

namespace AlvoNo.Revit.FramingExtensions4D.Classes.DataClasses.Opening;
/// <summary>
/// Settings kept by key, each value as its XML text.
/// </summary>
public class AdditionalSerializableSettingsBase {
    public Dictionary<string, string> SerializedSettings { get; } = new Dictionary<string, string>();
    public void SetSerializedSetting<T>(string key, T value) {
        SerializedSettings[key] = Serializer.SerializeXml(value);
    }
}
