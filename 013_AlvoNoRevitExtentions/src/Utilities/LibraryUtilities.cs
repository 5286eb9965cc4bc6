using System;
using System.IO;
using Autodesk.Revit.DB;

namespace AlvoNo.Revit.Extentions.Utilities;

/// <summary>
/// Where the component's installed library (type tables, shared parameters) lies.
/// </summary>
public static class LibraryUtilities
{
    /// <summary>
    /// The installed library folder: the location as given when absolute, else beside the add-in's
    /// assembly.
    /// </summary>
    public static string GetInstalledLibraryLocation(string libraryLocation)
    {
        string location = libraryLocation ?? string.Empty;
        if (Path.IsPathRooted(location))
        {
            return location;
        }
        string assemblyFolder = Path.GetDirectoryName(typeof(LibraryUtilities).Assembly.Location) ?? AppDomain.CurrentDomain.BaseDirectory;
        return Path.Combine(assemblyFolder, location);
    }

    /// <summary>
    /// The library of the document's unit system: "Metric" or "Imperial".
    /// </summary>
    public static string GetLibraryName(DisplayUnit displayUnit)
    {
        return displayUnit == DisplayUnit.IMPERIAL ? "Imperial" : "Metric";
    }

    /// <summary>
    /// The unit system's library folder in the installed library, created when asked for.
    /// </summary>
    public static string GetLibraryLocation(DisplayUnit displayUnit, string installedLibraryLocation, bool createIfMissing)
    {
        string path = Path.Combine(installedLibraryLocation, GetLibraryName(displayUnit));
        if (createIfMissing && !Directory.Exists(path))
        {
            Directory.CreateDirectory(path);
        }
        return path;
    }
}
