using Ac.Mui;

namespace AlvoNo.Revit.Extentions.Utilities;

public static class TranslationUtilities
{
    /// <summary>
    /// The text of the key in the current language, or the default when there is none.
    /// </summary>
    public static string GetText(string key, string defaultValue)
    {
        return Localization.GetString(key, defaultValue);
    }
}
