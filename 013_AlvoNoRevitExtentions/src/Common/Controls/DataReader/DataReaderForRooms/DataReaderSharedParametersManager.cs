using System.Collections.Generic;
using System.IO;
using System.Text;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using AlvoNo.Revit.Extentions.Utilities;
using AlvoNo.Utilities.AppDomainUtils;

namespace AlvoNo.Revit.Extentions.Common.Controls.DataReader.DataReaderForRooms;

/// <summary>
/// Creates the shared parameters that a type table's columns name.
/// </summary>
public static class DataReaderSharedParametersManager
{
    /// <summary>
    /// The shared parameter file used when the caller names none (in the user's application data
    /// folder, as the add-ins' settings).
    /// </summary>
    private const string DefaultSharedParametersFile = "SharedParameters.txt";

    /// <summary>
    /// Lists the definitions in the group of the shared parameter file (a bare file name is taken
    /// in the user's application data folder; the file is made when missing) and binds them to the
    /// category, as instance or type parameters: text where the definition names no spec. A
    /// definition already bound to other categories gets this one added. Revit's own shared
    /// parameter file setting is restored afterwards.
    /// </summary>
    public static void CreateSharedParametersFromColumns(Document document, BuiltInCategory category, string sharedParametersFile, string groupName, Dictionary<string, SharedParameters.Definition> definitions, bool instance)
    {
        Application application = document.Application;
        string userSharedParametersFile = application.SharedParametersFilename;
        string fileName = string.IsNullOrEmpty(sharedParametersFile) ? DefaultSharedParametersFile : sharedParametersFile;
        if (!Path.IsPathRooted(fileName))
        {
            fileName = ApplicationData.GetFileName(fileName, false);
        }
        // Revit opens only an existing shared parameter file.
        if (!File.Exists(fileName))
        {
            File.WriteAllText(fileName, string.Empty, Encoding.Unicode);
        }
        try
        {
            application.SharedParametersFilename = fileName;
            DefinitionFile definitionFile = application.OpenSharedParameterFile();
            DefinitionGroup group = definitionFile.Groups.get_Item(groupName) ?? definitionFile.Groups.Create(groupName);
            Category bindingCategory = document.Settings.Categories.get_Item(category);
            foreach (KeyValuePair<string, SharedParameters.Definition> pair in definitions)
            {
                Definition definition = group.Definitions.get_Item(pair.Key)
                    ?? group.Definitions.Create(new ExternalDefinitionCreationOptions(pair.Key, pair.Value.ParameterType ?? SpecTypeId.String.Text));
                ForgeTypeId parameterGroup = pair.Value.ParameterGroup ?? GroupTypeId.IdentityData;
                if (document.ParameterBindings.get_Item(definition) is ElementBinding binding)
                {
                    if (!binding.Categories.Contains(bindingCategory))
                    {
                        binding.Categories.Insert(bindingCategory);
                        document.ParameterBindings.ReInsert(definition, binding, parameterGroup);
                    }
                    continue;
                }
                CategorySet categories = application.Create.NewCategorySet();
                categories.Insert(bindingCategory);
                Binding newBinding = instance ? application.Create.NewInstanceBinding(categories) : application.Create.NewTypeBinding(categories);
                document.ParameterBindings.Insert(definition, newBinding, parameterGroup);
            }
        }
        finally
        {
            application.SharedParametersFilename = userSharedParametersFile;
        }
    }
}
