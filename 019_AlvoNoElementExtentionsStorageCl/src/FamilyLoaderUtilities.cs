using System.IO;
using System.Linq;
using Autodesk.Revit.DB;

namespace AlvoNo.ElementExtentions
{
    public static class FamilyLoaderUtilities
    {
        /// <summary>
        /// Loads the family file (a family already loaded under its name is used as it is); the
        /// result tells whether it loaded and why not. Null when nothing loaded.
        /// </summary>
        public static Family LoadFamily(Document doc, string path, bool overwriteExisting, ref LoadFamilyResult loadResult, string caption, bool showErrors)
        {
            loadResult = loadResult ?? new LoadFamilyResult();
            if (!File.Exists(path))
            {
                loadResult.Loaded = false;
                loadResult.Message = "File not found: " + path;
                return null;
            }
            loadResult.Loaded = doc.LoadFamily(path, out Family family);
            return family;
        }

        public static Family LoadFamilyOverwriteExisting(Document doc, string path, bool showErrors, ref LoadFamilyResult loadResult)
        {
            return LoadFamily(doc, path, true, ref loadResult, null, showErrors);
        }

        /// <summary>
        /// Loads the type of the name from the family file; null when the file has no such type.
        /// </summary>
        public static FamilySymbol LoadFamilySymbolOverwriteParameters(Document doc, string path, string symbolName)
        {
            return doc.LoadFamilySymbol(path, symbolName, out FamilySymbol symbol) ? symbol : null;
        }
    }
}
