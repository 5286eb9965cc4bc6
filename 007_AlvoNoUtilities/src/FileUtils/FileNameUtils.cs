using System;
using System.IO;
using System.Linq;

namespace AlvoNo.Utilities.FileUtils;

public static class FileNameUtils
{
    /// <summary>
    /// A name for a temporary file in the same folder and with the same extension as the given file.
    /// </summary>
    public static string GetFileTempName(string fullPath)
    {
        string folder = Path.GetDirectoryName(fullPath) ?? "";
        string name = Path.GetFileNameWithoutExtension(fullPath) + "_" + Guid.NewGuid().ToString("N") + Path.GetExtension(fullPath);
        return Path.Combine(folder, name);
    }

    /// <summary>
    /// A name a file can have on Windows: not blank (unless allowEmpty and empty), without the
    /// characters Windows forbids in file names.
    /// </summary>
    public static bool IsFileNameValid(string fileName, bool allowEmpty)
    {
        if (string.IsNullOrWhiteSpace(fileName))
        {
            return allowEmpty && fileName == string.Empty;
        }
        char[] invalid = Path.GetInvalidFileNameChars().Union("\"<>|:*?\\/").ToArray();
        return fileName.IndexOfAny(invalid) < 0;
    }
}
