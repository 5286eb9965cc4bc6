using System;
using System.IO;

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
}
