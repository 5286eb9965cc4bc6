using System.IO;
using Ac.Mui;

namespace AlvoNo.Revit.FramingExtensions4D.Classes.Utils;
public static class LocalizedFileNameProvider {
    /// <summary>
    /// The file name for the current language: as given for English, else with "_" and the
    /// language code before the extension.
    /// </summary>
    public static string GetLocalizedFileName(string fileName) {
        var language = Localization.Language;
        if (string.IsNullOrEmpty(language) || language == "en") {
            return fileName;
        }
        return Path.GetFileNameWithoutExtension(fileName) + "_" + language + Path.GetExtension(fileName);
    }
}
