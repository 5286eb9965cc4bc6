using System.IO;

namespace AlvoNo.Utilities.FileUtils;

public static class InputOutputUtilities
{
    public static bool DirectoryExists(string path)
    {
        return Directory.Exists(path);
    }

    public static void CreateDirectory(string path)
    {
        Directory.CreateDirectory(path);
    }

    /// <summary>
    /// A missing file is not an error.
    /// </summary>
    public static void DeleteFile(string path)
    {
        if (File.Exists(path))
        {
            File.Delete(path);
        }
    }

    /// <summary>
    /// Overwrites the target.
    /// </summary>
    public static void CopyFile(string source, string target)
    {
        File.Copy(source, target, true);
    }
}
