/*
 * Lists the family (.rfa) files available for loading, by file name without extension. The folder
 * comes from the saved data-load configuration in application data, or, if that cannot be read,
 * from the "Metric" folder under the component library path. The folder is then scanned, and names
 * reserved in the global parameters are left out.
 */
using AppDomainUtils = AlvoNo.Utilities.AppDomainUtils;
using System.Collections.Generic;
using System.IO;

namespace AlvoNo.Revit.SmartFloors.Functions;

public class DirectoryVoidSpacingsExtractor
{
    public static HashSet<string> GetFileNames()
    {
        var names = new HashSet<string>();

        // This instance is built only so its runtime type can tell DeserializeXml what to produce;
        // a read or cast failure sets it to null instead.
        var val = new Forms.DataLoadConfigurationFields();
        try
        {
            val = (Forms.DataLoadConfigurationFields)AppDomainUtils.ApplicationData
                .DeserializeXml(val.GetType(), Revit.SmartFloors.Common.GlobalParameters.DataLoadConfigurationFile);
        }
        catch { val = null; }

        // A null here covers both a thrown exception and a null result from deserialization.
        if (val == null)
        {
            const string typeFamily = "Metric";
            val = new Forms.DataLoadConfigurationFields(Path.Combine(AppDomainUtils.ConfigAppDomain.GetComponentLibaryPath(), typeFamily));
        }

        // A configuration with an empty Path yields an empty set rather than scanning the working
        // directory.
        if (!string.IsNullOrEmpty(val.Path))
        {
            return GetFileNames(val.Path);
        }

        return names;
    }

    public static HashSet<string> GetFileNames(string path)
    {
        HashSet<string> names = new HashSet<string>();

        if (!string.IsNullOrEmpty(path))
        {
            if (Directory.Exists(path))
            {
                // The search is not recursive, so families in subfolders are not listed.
                var vFiles = Directory.GetFiles(path, "*.rfa");

                foreach (var vFile in vFiles)
                {
                    string fileName = Path.GetFileNameWithoutExtension(vFile);

                    // Seven reserved family names are skipped, so only the remaining families
                    // appear in the result.
                    if (fileName != Revit.SmartFloors.Common.GlobalParameters.Name_M_Gravity_Center &&
                        fileName != Revit.SmartFloors.Common.GlobalParameters.Name_I_Gravity_Center &&
                        fileName != Revit.SmartFloors.Common.GlobalParameters.Name_I_FormulaCheck &&
                        fileName != Revit.SmartFloors.Common.GlobalParameters.Name_M_FormulaCheck &&
                        fileName != Revit.SmartFloors.Common.GlobalParameters.NameRegionLayoutLine &&
                        fileName != Revit.SmartFloors.Common.GlobalParameters.NamePanelLayoutLine &&
                        fileName != Revit.SmartFloors.Common.GlobalParameters.NameFramingAxis)
                    {
                        names.Add(fileName);
                    }
                }
            }
        }

        return names;
    }
}
