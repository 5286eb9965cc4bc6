using Ac.Mui;

namespace AlvoNo.Revit.FramingExtensions4D.Classes.Utils;
/// <summary>
/// Texts of the framing add-in.
/// </summary>
public static class FramingLocalizationUtils {
    public static string GetString(string key) {
        return Localization.GetString(key);
    }
    public static string GetString(string key, string defaultValue) {
        return Localization.GetString(key, defaultValue);
    }
}
