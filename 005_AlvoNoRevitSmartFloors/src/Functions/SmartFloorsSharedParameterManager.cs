/*
 * Keeps a list of SmartFloor objects as XML text in a shared parameter on the document's Project
 * Information element. SharedParameterCheck makes sure that this text parameter exists. If it is
 * missing, it is created through CreateSharedWithFileRestore, which points the application at a
 * product shared-parameter file under the roaming AppData folder (built by GetFileName) and
 * afterwards puts the user's own file setting back. Serialize writes the list into the parameter
 * through SerializeXml, and Deserialize reads it back through DeserializeXml. An empty string
 * stands for no floors.
 */
using Ac.AppApi;
using Autodesk.Revit.DB;
using AlvoNo.Revit.SmartFloors.Common;
using AlvoNo.Revit.SmartFloors.Properties;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using AlvoNo.Revit.Extentions.Utilities;
using AlvoNo.Utilities;
using AlvoNo.Utilities.FileUtils;
using AlvoNo.ElementUtils;

namespace AlvoNo.Revit.SmartFloors.Functions
{
    public class SmartFloorsSharedParameterManager
    {
        /// <summary>
        /// Returns false when the parameter exists with a non-text type or when its creation fails,
        /// whether by throwing or by returning false.
        /// </summary>
        public static bool SharedParameterCheck(Autodesk.Revit.UI.UIApplication uiApp)
        {
            // Serialize repeats this lookup and writes nothing when the parameter is missing or
            // not text, so this check is what makes later storage possible.
            Parameter parameter = ParameterUtilsAc.GetParameter( uiApp.ActiveUIDocument.Document.ProjectInformation, GlobalParameters.SmartFloors_ParameterName);
            if (parameter != null)
            {
                ForgeTypeId spec = parameter.Definition.GetDataType();
                // A parameter with this name but another data type cannot hold the XML, and it is
                // not replaced here; the message names the expected text type.
                if (spec != SpecTypeId.String.Text)
                {
                    string specName = LabelUtils.GetLabelForSpec(SpecTypeId.String.Text);
                    ProgressUtilities.Hide();
                    MessageBox.Show(string.Format(Ac.Mui.Localization.GetString("messageSharedParameterWrongType"), parameter.Definition.Name, parameter.Definition.Name, specName),
                                CurrentPackage.Package.DisplayName,
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
            }
            if (parameter == null)
            {
                try
                {
                    // The binding is limited to the Project Information category, the one element
                    // the value is read from and written to.
                    Autodesk.Revit.DB.CategorySet categories = uiApp.Application.Create.NewCategorySet();
                    Autodesk.Revit.DB.Category category = uiApp.ActiveUIDocument.Document.Settings.Categories.get_Item(BuiltInCategory.OST_ProjectInformation);
                    categories.Insert(category);
                    // Group and parameter share one name, the type is text and the parameter is
                    // visible. Passing true for deleteIfExixst removes any earlier product file
                    // first, so the definition is created in a fresh empty file.
                    if (CreateSharedWithFileRestore(uiApp, GlobalParameters.SmartFloorsSharedParameterTXTDataFile, true, GlobalParameters.SmartFloors_ParameterName, GlobalParameters.SmartFloors_ParameterName, SpecTypeId.String.Text, true, categories) == true)
                    {
                        ProgressUtilities.Hide();
                        MessageBox.Show(Ac.Mui.Localization.GetString("messageSharedParameterCreated"), 
                                        CurrentPackage.Package.DisplayName,
                                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        return false;
                    }
                }
                catch
                {
                    return false;
                }
                return true;
            }
            return true;
        }

        public static bool CreateSharedWithFileRestore(Autodesk.Revit.UI.UIApplication uiApp, string fileName, bool deleteIfExixst, string groupName, string parameterName, ForgeTypeId parameterType, bool parameterVisible, CategorySet categories)
        {
            string currentSharedParameterFileName = "";
            try
            {
                // The user's current shared parameter file setting is saved, because CreateShared
                // repoints the application to the product file.
                currentSharedParameterFileName = uiApp.Application.SharedParametersFilename;
            }
            catch
            {
                return false;
            }
            bool result = CreateShared(uiApp, fileName, deleteIfExixst, groupName, parameterName, parameterType, parameterVisible, categories);
            if (result == false) return result;
            try
            {
                // Puts the saved setting back so the user's own shared parameter file is active
                // again.
                uiApp.Application.SharedParametersFilename = currentSharedParameterFileName;
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static bool CreateShared(Autodesk.Revit.UI.UIApplication uiApp, string fileName, bool deleteIfExixst, string groupName, string parameterName, ForgeTypeId parameterType, bool parameterVisible, CategorySet categories)
        {
            string sharedParameterFileName = null;
            // GetFileName may have deleted the file; an empty UTF-16 file is written so the path
            // set next points at an existing file.
            sharedParameterFileName = GetFileName(fileName, deleteIfExixst);
            if (!File.Exists(sharedParameterFileName)) File.WriteAllText(sharedParameterFileName, string.Empty, Encoding.Unicode);
            uiApp.Application.SharedParametersFilename = sharedParameterFileName;

            DefinitionFile definitionFile;
            try
            {
                definitionFile = uiApp.Application.OpenSharedParameterFile();
            }
            catch
            {
                return false;
            }
            try
            {
                // An existing group and definition are reused, so a file that already holds the
                // parameter does not get a second definition.
                Autodesk.Revit.DB.DefinitionGroup gr = definitionFile.Groups.get_Item(groupName);
                if (gr == null)
                {
                    gr = definitionFile.Groups.Create(groupName);
                }
                Autodesk.Revit.DB.Definition definition = gr.Definitions.get_Item(parameterName);
                if (definition == null)
                {
                    ExternalDefinitionCreationOptions opt = new ExternalDefinitionCreationOptions(parameterName, parameterType);
                    opt.Visible = parameterVisible;
                    definition = gr.Definitions.Create(opt);
                }
                // An instance binding over the given categories attaches the definition to the
                // document; with the Project Information category alone, that single element gets
                // its own value.
                InstanceBinding binding = uiApp.Application.Create.NewInstanceBinding(categories);
                uiApp.ActiveUIDocument.Document.ParameterBindings.Insert(definition, binding as Autodesk.Revit.DB.Binding);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static string GetFileName(string fileName, bool deleteIfExist)
        {
            string fileNamePath;
            string localPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            string specificPath = Path.Combine(Properties.Resources.ApplicationData_ProductF18, Properties.Resources.ApplicationData_SubProductF18);
            // Example: with resource values A and B the folder is the roaming AppData folder
            // followed by \A\B.
            string ProductSpecificLocalApplicationDataPath = Path.Combine(localPath, specificPath);
            if (!Directory.Exists(ProductSpecificLocalApplicationDataPath))
            {
                // Creates all needed folder for the full path
                string[] sarr = ProductSpecificLocalApplicationDataPath.Split('\\');
                string fullPath = "";
                fullPath += sarr[0];
                // Example: for C:\x\y the parts are C:, x and y; the loop checks C:\x and then
                // C:\x\y, creating each one that is missing, and never tries to create the drive
                // part itself.
                for (int i = 1; i <= sarr.Length - 1; i++)
                {
                    fullPath += "\\" + sarr[i];
                    if (Directory.Exists(fullPath) == false) Directory.CreateDirectory(fullPath);
                }
            }
            // Joined with a plain backslash rather than Path.Combine, so fileName is used as a
            // bare name inside the product folder.
            fileNamePath = ProductSpecificLocalApplicationDataPath + "\\" + fileName;
            if (deleteIfExist == true)
            {
                if (File.Exists(fileNamePath)) InputOutputUtilities.DeleteFile(fileNamePath);
            }
            return fileNamePath;
        }

        public static string SerializeXml(Object serializationObject)
        {
            // The serializer is built for the runtime type, so a List<SmartFloor> written here
            // reads back through DeserializeXml when typeof(List<SmartFloor>) is passed.
            XmlSerializer serializer = new XmlSerializer(serializationObject.GetType());
            StringWriter writer = new StringWriter();
            serializer.Serialize(writer, serializationObject);
            return writer.GetStringBuilder().ToString();
        }
        public static Object DeserializeXml(string stringValue, Type serializationClass)
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(serializationClass);
                StringReader reader = new StringReader(stringValue);
                // DTD processing is prohibited and no resolver is set, so input with a document
                // type declaration makes the reader throw, ending in the null return below.
                XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
                using (XmlReader xmlReader = XmlReader.Create(reader, settings))
                {
                    return serializer.Deserialize(xmlReader);
                }
            }
            catch
            {
                // Every failure, including malformed XML or XML for another type, becomes null, so
                // callers cannot tell a bad value from no value.
                return null;
            }
        }

        public static void Serialize(Autodesk.Revit.UI.UIApplication uiApp, List<SmartFloor> smartFloors)
        {
            Parameter parameter = ParameterUtilsAc.GetParameter(uiApp.ActiveUIDocument.Document.ProjectInformation, GlobalParameters.SmartFloors_ParameterName);
            if (parameter != null)
            {
                ForgeTypeId dataType = parameter.Definition.GetDataType();
                if (dataType == SpecTypeId.String.Text)
                {
                    // A null or empty list clears the parameter to an empty string, which
                    // Deserialize turns back into null rather than an empty list.
                    if (smartFloors == null)
                    {
                        parameter.Set("");
                        return;
                    }
                    if (smartFloors.Count == 0)
                    {
                        parameter.Set("");
                        return;
                    }
                    try
                    {
                        string data = SerializeXml(smartFloors);
                        parameter.Set(data);
                    }
                    catch (Exception ex)
                    {
                        ProgressUtilities.Hide();
                        MessageBox.Show(ex.Message, CurrentPackage.Package.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }

        public static List<SmartFloor> Deserialize(Autodesk.Revit.DB.Parameter parameter)
        {
            try
            {
                string data = parameter.AsString();
                // No value and an empty string both mean no stored floors.
                if (data == null) return null;
                if ("" == data) return null;
                object result = DeserializeXml(data, typeof(List<SmartFloor>));
                // DeserializeXml returns null on failure and casting null succeeds, so a bad value
                // yields null; the catch covers cases such as a null parameter.
                return (List<SmartFloor>)result;
            }
            catch
            {
                return null;
            }
        }
    }
}
