using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace AlvoNo.Revit.Extentions.Utilities;

/// <summary>
/// Checks that a document has the shared parameters a library file defines. The lists of the last
/// check are kept for the caller to read right after it.
/// </summary>
public class SharedParameters
{
    /// <summary>
    /// Names of the checked definitions the document's elements already carry.
    /// </summary>
    public static List<string> ExistingParametersList = new List<string>();

    /// <summary>
    /// Names of the checked definitions the document does not have yet.
    /// </summary>
    public static List<string> NotCreatedParameters = new List<string>();

    /// <summary>
    /// Splits the definitions into those an element of their categories already carries and those
    /// still to create. The file and group name where they are to be created are not read here.
    /// </summary>
    public static void CheckSharedParameters(Document document, string sharedParametersFile, string groupName, Dictionary<string, Definition> definitions, bool create, bool showMessages = false)
    {
        ExistingParametersList = new List<string>();
        NotCreatedParameters = new List<string>();
        foreach (KeyValuePair<string, Definition> pair in definitions)
        {
            bool exists = false;
            foreach (Element element in new FilteredElementCollector(document).WhereElementIsNotElementType())
            {
                if (element.Category != null && pair.Value.Categories.Any(c => c.Id == element.Category.Id) && element.LookupParameter(pair.Key) != null)
                {
                    exists = true;
                    break;
                }
            }
            if (exists)
            {
                ExistingParametersList.Add(pair.Key);
            }
            else
            {
                NotCreatedParameters.Add(pair.Key);
            }
        }
    }

    /// <summary>
    /// A shared parameter to create: its name, type, categories and group.
    /// </summary>
    public class Definition
    {
        public Definition(string name, ForgeTypeId parameterType, CategorySet categories, ForgeTypeId parameterGroup, bool instance, bool visibleOnly = false)
        {
            ParameterType = parameterType;
            Categories = categories;
            ParameterGroup = parameterGroup;
        }

        public ForgeTypeId ParameterType { get; }
        public CategorySet Categories { get; }
        public ForgeTypeId ParameterGroup { get; }
    }
}
