/*
 * Stores and reads string settings as named data slots on the current AppDomain, so separately
 * loaded components in the same process can share them without passing objects around. Every
 * getter and setter goes through SetValue and GetValue, which swallow exceptions: a failed write
 * is silent, and a failed or missing read yields the caller's default. InitAppDomain seeds the
 * language, help link, and the product and sub-product names that ApplicationData builds paths
 * from. The Is checks compare the sub-product slot against fixed names to pick folder variants.
 */
using System;
using AlvoNo.ProgressBar;
using AlvoNo.Utilities.WebUtils;

namespace AlvoNo.Utilities.AppDomainUtils;

public class ConfigAppDomain
{
    /// <summary>
    /// These keys are public and not readonly, so reassigning one changes which slot every later
    /// call reads and writes.
    /// </summary>
    public static string DesiredLanguageDomainKey = "SmartDockDesiredLanguage";

    public static string SmartDockVendorPanelNameDomainKey = "SmartDockVendorPanelName";

    public static string SmartDockVendorDomainKey = "SmartDockVendorDomainValue";

    public static string GetComponentLibaryPathToMetricOrImperial()
    {
        return GetValue("PelreLiaRevitBidExtentionsF18.LibraryPathFull", "").ToString();
    }

    public static void SetComponentLibaryPath(string path)
    {
        try
        {
            SetValue("PelreLiaRevitBidExtentionsF18.LibraryPath", path);
        }
        catch
        {
        }
    }

    public static string GetComponentLibaryPath()
    {
        return GetValue("PelreLiaRevitBidExtentionsF18.LibraryPath", "").ToString();
    }

    public static void SetComponentLibaryPathDomain(string path)
    {
        try
        {
            SetValue("AlvoNo.Domain.LibraryPath", path);
        }
        catch
        {
        }
    }

    public static string GetComponentLibaryPathDomain()
    {
        try
        {
            return GetValue("AlvoNo.Domain.LibraryPath", "").ToString();
        }
        catch
        {
        }
        return "";
    }

    public static string GetComponentDataFolderPathDomain()
    {
        try
        {
            return GetValue("Ac.Domain.DataFolderPath", "").ToString();
        }
        catch
        {
        }
        return "";
    }

    public static void SetValue(string code, string value)
    {
        try
        {
            AppDomain.CurrentDomain.SetData(code, value);
        }
        catch
        {
        }
    }

    /// <summary>
    /// Any stored object is returned through ToString, so non-string data set elsewhere is read
    /// back as its text; null data or an exception gives defaulValue.
    /// </summary>
    public static string GetValue(string code, string defaulValue)
    {
        try
        {
            object data = AppDomain.CurrentDomain.GetData(code);
            if (data != null)
            {
                return data.ToString();
            }
            return defaulValue;
        }
        catch
        {
        }
        return defaulValue;
    }

    /// <summary>
    /// True when either the main or the CLT sub-product slot equals "DOCUMENTATION"; string ==
    /// compares ordinally, so case must match exactly.
    /// </summary>
    public static bool IsSmartDocumentation()
    {
        if (GetValue("ApplicationData_SubProductF18", "") == "DOCUMENTATION")
        {
            return true;
        }
        if (GetValue("ApplicationData_SubProductF18CLT", "") == "DOCUMENTATION")
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Only the main sub-product slot is checked, for "CLT" or "OAK".
    /// </summary>
    public static bool IsWoodFramingClt()
    {
        if (GetValue("ApplicationData_SubProductF18", "") == "CLT" || GetValue("ApplicationData_SubProductF18", "") == "OAK")
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// ApplicationData.GetFileName uses this to switch to the StaticFolder sub-product slot.
    /// </summary>
    public static bool IsWoodFramingCltOrSmartDocumentation()
    {
        if (IsWoodFramingClt())
        {
            return true;
        }
        if (IsSmartDocumentation())
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// The product and sub-product slots written here feed every ApplicationData path, so later
    /// path calls follow the new values. Because everything is in one try block, an exception from
    /// Progress.HideCancelButton skips clearing the active function.
    /// </summary>
    public static void InitAppDomain(string LocalizationLanguage, string ApplicationData_ProductF18, string ApplicationData_SubProductF18, string HelpURL)
    {
        try
        {
            SetValue("PelreLiaRevitBidExtentionsF18.LocalizationLanguage", LocalizationLanguage);
            SetValue("PelreLiaRevitBidExtentionsF18.HelpURL", HelpURL);
            SetValue("ApplicationData_ProductF18", ApplicationData_ProductF18);
            SetValue("ApplicationData_SubProductF18", ApplicationData_SubProductF18);
            Progress.HideCancelButton();
            SetValue("PelreLiaRevitBidExtentionsF18.ActiveFunction", "");
        }
        catch (Exception)
        {
        }
    }

    public static void InitAppDomain(string LocalizationLanguage, string ApplicationData_ProductF18, string ApplicationData_SubProductF18, string HelpURL, string ComponentDisplayName)
    {
        InitAppDomain(LocalizationLanguage, ApplicationData_ProductF18, ApplicationData_SubProductF18, HelpURL);
        // Runs after the shared setup and outside its try block; SetValue still swallows any error
        // itself.
        SetComponentDisplayName(ComponentDisplayName);
    }

    public static void SetComponentDisplayName(string ComponentDisplayName)
    {
        SetValue("PelreLiaRevitBidExtentionsF18.ComponentDisplayName", ComponentDisplayName);
    }

    public static void SetComponentName(string componentName)
    {
        SetValue("PelreLiaRevitBidExtentionsF18.ComponentName", componentName);
    }

    public static string GetComponentDisplayName()
    {
        return GetValue("PelreLiaRevitBidExtentionsF18.ComponentDisplayName", "").ToString();
    }

    public static void SetActiveFunction(string value)
    {
        SetValue("PelreLiaRevitBidExtentionsF18.ActiveFunction", value);
    }

    public static string GetActiveFunction()
    {
        return GetValue("PelreLiaRevitBidExtentionsF18.ActiveFunction", "").ToString();
    }

    public static string GetComponentName()
    {
        // Falls back to a fixed name when unset, while the other component getters fall back to an
        // empty string.
        return GetValue("PelreLiaRevitBidExtentionsF18.ComponentName", "tools4revit").ToString();
    }

    public static void SetDisplayVersion(string displayVersion)
    {
        SetValue("PelreLiaRevitBidExtentionsF18.DisplayVersion", displayVersion);
    }

    public static string GetDisplayVersion()
    {
        return GetValue("PelreLiaRevitBidExtentionsF18.DisplayVersion", "").ToString();
    }

    public static void SetComponentProgramDataForlder(string programDataForlder)
    {
        SetValue("PelreLiaRevitBidExtentionsF18.ProgramDataForlder", programDataForlder);
    }

    public static string GetComponentProgramDataForlder()
    {
        return GetValue("PelreLiaRevitBidExtentionsF18.ProgramDataForlder", "").ToString();
    }

    /// <summary>
    /// Opens the stored help link through HttpLinkLauncher; any exception during the launch is
    /// swallowed.
    /// </summary>
    public static void ShowHelp()
    {
        try
        {
            string helpUrl = GetHelpUrl();
            if (helpUrl != null)
            {
                HttpLinkLauncher.OpenLink(helpUrl);
            }
        }
        catch (Exception)
        {
        }
    }

    public static string GetHelpUrl(string defaultValue = "")
    {
        return GetValue("PelreLiaRevitBidExtentionsF18.HelpURL", defaultValue);
    }

    public static void SetComponentLibraryUnitType(string unitType)
    {
        try
        {
            SetValue("Ac.RevitTRME.Extentions.LibraryUnitType", unitType);
        }
        catch
        {
        }
    }

    public static string GetComponentLibraryUnitType()
    {
        try
        {
            return GetValue("Ac.RevitTRME.Extentions.LibraryUnitType", "");
        }
        catch
        {
        }
        return "";
    }

    /// <summary>
    /// Reads a per-application help slot whose key is the component's AppGuid parameter value plus
    /// "HelpUrl", so a value "G" reads slot "GHelpUrl". A missing parameter, a blank value, a blank
    /// slot or any exception gives an empty string.
    /// </summary>
    public static string GetHelpAdress(Ac.Products.Component component)
    {
        try
        {
            Ac.Products.Parameter parameter = component.Parameters.Find((Ac.Products.Parameter x) => x.Key == "AppGuid");
            if (parameter != null && !string.IsNullOrWhiteSpace(parameter.Value))
            {
                string value = GetValue(parameter.Value + "HelpUrl", "");
                if (!string.IsNullOrWhiteSpace(value))
                {
                    return value;
                }
            }
        }
        catch
        {
        }
        return string.Empty;
    }

    public static void SetDesiredLanguage(string twoLetterIsoLanguage)
    {
        // A null, empty or whitespace code is stored as "en", so the slot never holds a blank
        // language.
        if (string.IsNullOrWhiteSpace(twoLetterIsoLanguage))
        {
            twoLetterIsoLanguage = "en";
        }
        SetValue(DesiredLanguageDomainKey, twoLetterIsoLanguage);
    }

    public static string GetDesiredLanguage(string defaultValue = "en")
    {
        return GetValue(DesiredLanguageDomainKey, defaultValue);
    }

    public static string? GetDockVendorDomainValue(string defaultValue)
    {
        return GetValue(SmartDockVendorDomainKey, defaultValue);
    }

    public static string? GetPanelNameBySmartDock()
    {
        // Returns a fixed panel name when no vendor panel name has been set.
        return GetValue(SmartDockVendorPanelNameDomainKey, "TOOLS 4 BIM");
    }
}
