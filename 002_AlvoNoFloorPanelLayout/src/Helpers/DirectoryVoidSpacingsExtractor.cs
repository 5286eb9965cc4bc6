/*
 * Collects the names of the .rfa files directly inside a folder, without the extension, and skips
 * names listed in excludedFiles. A null, empty or missing path gives an empty set, and duplicate
 * names collapse into one entry.
 */
using System.Collections.Generic;
using System.IO;

namespace AlvoNo.FloorPanelLayout.Helpers
{
    public class DirectoryVoidSpacingsExtractor
    {
        public static HashSet<string> GetFileNames(string path, List<string> excludedFiles)
        {
            var set = new HashSet<string>();

            if (!string.IsNullOrEmpty(path))
            {
                if (Directory.Exists(path))
                {
                    var filepaths = Directory.GetFiles(path, "*.rfa"); 
                    
                    foreach (var filePath in filepaths)
                    {
                        // Keeps the text after the last backslash and removes every ".rfa" in it.
                        // For example, "C:\lib\Beam.rfa" gives "Beam".
                        var splitted = filePath.Split('\\');
                        var name = splitted[splitted.Length-1].Replace(".rfa", string.Empty);
                        if (excludedFiles != null && excludedFiles.Count != 0 && excludedFiles.Contains(name)) continue;
                        set.Add(name);
                    }
                }
            }

            return set;
        }
    }
}
