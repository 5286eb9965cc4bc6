using System;
using Ac.Mui;
using Ac.Products.Application;

namespace AlvoNo.Revit.Extentions.AppVerCheckUtils;

public static class VersionCheck
{
    /// <summary>
    /// True when the package names a newer build of the application than the running one
    /// (parameter "LatestVersion.&lt;appShortName&gt;" as major.minor.build); url then gets the
    /// package's "UpdateUrl.&lt;appShortName&gt;". No known newer build leaves url as it is.
    /// </summary>
    public static bool IsUpdateRequiredForCurrentBuild(string appShortName, ref string url, string packageId, int versionMinor, int versionMajor, int versionBuild)
    {
        var parameters = CurrentPackage.Package.Parameters;
        if (!Version.TryParse(parameters.GetValue("LatestVersion." + appShortName) ?? "", out Version latest))
        {
            return false;
        }
        if (latest <= new Version(versionMajor, versionMinor, versionBuild))
        {
            return false;
        }
        url = parameters.GetValue("UpdateUrl." + appShortName) ?? url;
        return true;
    }

    /// <summary>
    /// The caption of the update command: a package of several components names itself.
    /// </summary>
    public static string GetUpdateFunctionName(int componentsCount, string packageDisplayName)
    {
        string update = Localization.GetString("commandUpdate", "Update");
        return componentsCount > 1 ? update + " " + packageDisplayName : update;
    }
}
