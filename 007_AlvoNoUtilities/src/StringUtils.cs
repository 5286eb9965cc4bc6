using System.IO;
using System.Linq;

namespace AlvoNo.Utilities;

public static class StringUtils
{
    /// <summary>
    /// Replaces the characters a file name may not hold with '_'. Folder separators stay, so a
    /// name may name subfolders.
    /// </summary>
    public static string PrepareFileName(string fileName)
    {
        if (string.IsNullOrEmpty(fileName))
        {
            return fileName;
        }
        char[] invalid = Path.GetInvalidFileNameChars().Where(c => c != '\\' && c != '/').ToArray();
        return new string(fileName.Select(c => invalid.Contains(c) ? '_' : c).ToArray());
    }
}
