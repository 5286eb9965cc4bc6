using System.Collections.Generic;
using Autodesk.Revit.DB;
using AlvoNo.Revit.Extentions.Utilities;

namespace AlvoNo.Revit.Extentions.Common.Controls.DataReader.DataReaderForRooms;

/// <summary>
/// Creates the shared parameters that a type table's columns name.
/// </summary>
public static class DataReaderSharedParametersManager
{
    /// <summary>
    /// Gives every element of the category the parameters it lacks (numbers for specs with units,
    /// text otherwise). The shared parameter file and group are where they would be listed.
    /// </summary>
    public static void CreateSharedParametersFromColumns(Document document, BuiltInCategory category, string sharedParametersFile, string groupName, Dictionary<string, SharedParameters.Definition> definitions, bool instance)
    {
        foreach (Element element in new FilteredElementCollector(document).OfCategory(category).WhereElementIsNotElementType())
        {
            foreach (KeyValuePair<string, SharedParameters.Definition> pair in definitions)
            {
                if (element.LookupParameter(pair.Key) == null)
                {
                    bool text = pair.Value.ParameterType == null || pair.Value.ParameterType == SpecTypeId.String.Text;
                    element.AddParameter(pair.Key, text ? StorageType.String : StorageType.Double, text ? (object)"" : 0.0, BuiltInParameter.INVALID, System.Guid.NewGuid());
                }
            }
        }
    }
}
