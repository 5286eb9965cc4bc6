using AlvoNo.Utilities.AppDomainUtils;

namespace AlvoNo.Utilities.Extensions;

public static class StringExtensions
{
    /// <summary>
    /// The full path of a file of the add-in's user data folder.
    /// </summary>
    public static string GetFilePath(this string fileName)
    {
        return ApplicationData.GetFilePath(fileName);
    }
}
