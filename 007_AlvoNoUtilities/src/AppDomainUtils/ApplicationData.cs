/*
 * Resolves per-user file and folder paths under the roaming application data folder. Missing
 * folders are created, and an existing file is handled per a FileExistsAction. XML save, load,
 * rename, copy and delete helpers are wrapped around those paths. The product and sub-product
 * folder names start as resource defaults that ConfigAppDomain values can override, so
 * InitAppDomain or SetValue must run before these calls for the paths to follow them. Most of the
 * path code joins and splits segments on a literal backslash, so it assumes Windows separators.
 * The class also edits the host application's library path table under prefixed display names.
 */
using System;
using System.Collections.Generic;
using System.IO;
using AlvoNo.Utilities;
using AlvoNo.Utilities.FileUtils;
using AlvoNo.Utilities.Properties;
using AlvoNo.Utilities.SerializationUtils;

namespace AlvoNo.Utilities.AppDomainUtils;

/// <summary>
/// All members are static and the class keeps no state of its own, so folder names are looked up
/// again from ConfigAppDomain on every call.
/// </summary>
public class ApplicationData
{
    /// <summary>
    /// Maps the flag to Delete or None; with false an existing file is left alone and its path is
    /// returned unchanged.
    /// </summary>
    public static string GetFileName(string FileName, bool DeleteIfExist)
    {
        return GetFileName(FileName, DeleteIfExist ? FileExistsAction.Delete : FileExistsAction.None);
    }

    /// <summary>
    /// Same flag mapping as GetFileName, but the file goes directly into the product folder, with
    /// no sub-product level.
    /// </summary>
    public static string GetFileNameInToolsFolder(string FileName, bool DeleteIfExist)
    {
        return GetFileNameInToolsFolder(FileName, DeleteIfExist ? FileExistsAction.Delete : FileExistsAction.None);
    }

    /// <summary>
    /// Builds &lt;ApplicationData&gt;\P\S for product P and sub-product S without touching the
    /// disk; unlike GetFileName it never switches to the StaticFolder key.
    /// </summary>
    public static string GetApplicationDataAndToolFolder()
    {
        string folderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
        string applicationData_ProductF = Resources.ApplicationData_ProductF18;
        string applicationData_SubProductF = Resources.ApplicationData_SubProductF18;
        // Each lookup falls back to the value before it: a set _HACK slot wins over the plain
        // sub-product slot, which wins over the resource default.
        string value = ConfigAppDomain.GetValue("ApplicationData_ProductF18", applicationData_ProductF);
        string productNameString = ConfigAppDomain.GetValue("ApplicationData_SubProductF18", applicationData_SubProductF);
        productNameString = ConfigAppDomain.GetValue("ApplicationData_SubProductF18_HACK", productNameString);
        string path = Path.Combine(value, productNameString);
        return Path.Combine(folderPath, path);
    }

    /// <summary>
    /// Creation is on by default here, unlike the one-argument tool overload below; with
    /// createIfNotExist false the returned folder may not exist.
    /// </summary>
    public static string GetFolderInApplicationDataAndToolFolder(string folderName, bool createIfNotExist = true)
    {
        string path = GetApplicationDataAndToolFolder();
        path = Path.Combine(path, folderName);
        if (createIfNotExist && !InputOutputUtilities.DirectoryExists(path))
        {
            InputOutputUtilities.CreateDirectory(path);
        }
        return path;
    }

    /// <summary>
    /// This overload has no sub-product level: it returns &lt;ApplicationData&gt;\product\toolName
    /// and creates that folder only when asked.
    /// </summary>
    public static string GetApplicationDataAndToolFolder(string toolName, bool createIfNotExist = false)
    {
        string folderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
        string applicationData_ProductF = Resources.ApplicationData_ProductF18;
        string value = ConfigAppDomain.GetValue("ApplicationData_ProductF18", applicationData_ProductF);
        string path = toolName;
        string path2 = Path.Combine(value, path);
        string path3 = Path.Combine(folderPath, path2);
        if (createIfNotExist && !InputOutputUtilities.DirectoryExists(path3))
        {
            InputOutputUtilities.CreateDirectory(path3);
        }
        return path3;
    }

    /// <summary>
    /// Uses neither configuration nor resources; both names are joined straight under the
    /// application data folder and nothing is created.
    /// </summary>
    public static string GetApplicationDataAndToolFolder(string t4rName, string toolWithVersionName)
    {
        string folderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
        return Path.Combine(folderPath, t4rName, toolWithVersionName);
    }

    /// <summary>
    /// Product folder only, with the configured override applied; nothing is created.
    /// </summary>
    public static string GetApplicationData()
    {
        string folderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
        string applicationData_ProductF = Resources.ApplicationData_ProductF18;
        string value = ConfigAppDomain.GetValue("ApplicationData_ProductF18", applicationData_ProductF);
        return Path.Combine(folderPath, value);
    }

    /// <summary>
    /// Central resolver behind the XML, rename, copy and delete helpers; FileName may carry its own
    /// subfolders, and these end up below the sub-product folder.
    /// </summary>
    public static string GetFileName(string FileName, FileExistsAction fileExistsAction)
    {
        FileName = StringUtils.PrepareFileName(FileName);
        string folderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
        string applicationData_ProductF = Resources.ApplicationData_ProductF18;
        string applicationData_SubProductF = Resources.ApplicationData_SubProductF18;
        string value = ConfigAppDomain.GetValue("ApplicationData_ProductF18", applicationData_ProductF);
        string value2 = ConfigAppDomain.GetValue("ApplicationData_SubProductF18", applicationData_SubProductF);
        // For the wood framing, CLT and documentation variants, the sub-product name comes from
        // the StaticFolder slot instead, still falling back to the resource default. The _HACK
        // slot is applied after either choice.
        if (ConfigAppDomain.IsWoodFramingCltOrSmartDocumentation())
        {
            value2 = ConfigAppDomain.GetValue("ApplicationData_SubProductF18StaticFolder", applicationData_SubProductF);
        }
        value2 = ConfigAppDomain.GetValue("ApplicationData_SubProductF18_HACK", value2);
        // Re-splitting the combined path moves FileName's subfolders into the folder part: product
        // P, sub-product S and FileName "cfg\a.xml" give folder P\S\cfg and file a.xml.
        string text = Path.Combine(value, value2);
        string path = Path.Combine(text, FileName);
        string fileName = Path.GetFileName(path);
        text = Path.GetDirectoryName(path);
        string path2 = Path.Combine(folderPath, text);
        // Missing levels are created one at a time from the application data root, splitting the
        // relative folder on backslashes only.
        if (!Directory.Exists(path2))
        {
            string[] array = text.Split('\\');
            string text2 = folderPath;
            foreach (string path3 in array)
            {
                text2 = Path.Combine(text2, path3);
                if (!Directory.Exists(text2))
                {
                    Directory.CreateDirectory(text2);
                }
            }
        }
        string text3 = path2 + "\\" + fileName;
        if (File.Exists(text3))
        {
            // None, or any value not listed, returns the existing file's path untouched.
            switch (fileExistsAction)
            {
                case FileExistsAction.Delete:
                    InputOutputUtilities.DeleteFile(text3);
                    break;
                // Tries a plain delete first; if that throws (for example because the file is
                // locked), it falls back to choosing a free numbered name, as AddIndex does.
                case FileExistsAction.DeleteOrAddIndex:
                    {
                        try
                        {
                            File.Delete(text3);
                            break;
                        }
                        catch (Exception)
                        {
                            int num2 = 1;
                            do
                            {
                                // The number goes between the base name and the extension and
                                // counts up until no file has that name: with a.xml and a1.xml
                                // present, the result is a2.xml.
                                string path4 = Path.GetFileNameWithoutExtension(FileName) + num2 + Path.GetExtension(FileName);
                                text3 = Path.Combine(path2, path4);
                                num2++;
                            }
                            while (File.Exists(text3));
                            break;
                        }
                    }
                case FileExistsAction.AddIndex:
                    {
                        // Keeps the existing file and returns the first unused numbered name,
                        // starting at 1.
                        int num = 1;
                        do
                        {
                            string path3 = Path.GetFileNameWithoutExtension(FileName) + num + Path.GetExtension(FileName);
                            text3 = Path.Combine(path2, path3);
                            num++;
                        }
                        while (File.Exists(text3));
                        break;
                    }
            }
        }
        return text3;
    }

    /// <summary>
    /// Works under the local, non-roaming application data folder with a caller-given relative
    /// Folder. Only Delete is acted on; every other action returns the path even when the file
    /// exists.
    /// </summary>
    public static string GetFileNameInUserLocal(string Folder, string FileName, FileExistsAction fileExistsAction)
    {
        string folderPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
        string text = Path.Combine(folderPath, Folder);
        if (!Directory.Exists(text))
        {
            // Each backslash-separated segment of Folder is created in turn, so a nested relative
            // folder such as "A\B" is built level by level.
            string[] array = Folder.Split('\\');
            string text2 = folderPath;
            for (int i = 0; i <= array.Length - 1; i++)
            {
                text2 = text2 + "\\" + array[i];
                if (!Directory.Exists(text2))
                {
                    Directory.CreateDirectory(text2);
                }
            }
        }
        string text3 = Path.Combine(text, FileName);
        if (File.Exists(text3) && fileExistsAction == FileExistsAction.Delete)
        {
            InputOutputUtilities.DeleteFile(text3);
        }
        return text3;
    }

    /// <summary>
    /// The folders created here are Folder and the subfolder segments of FileName.
    /// </summary>
    public static string GetFileNameInFolder(string FileName, string Folder, FileExistsAction fileExistsAction)
    {
        // Folder is used as given, not rooted under application data, so callers pass an absolute
        // or working-directory-relative path.
        string text = Folder;
        if (!Directory.Exists(text))
        {
            string[] array = FileName.Split('\\');
            string text2 = Folder;
            Directory.CreateDirectory(text2);
            for (int i = 0; i < array.Length - 1; i++)
            {
                text2 = text2 + "\\" + array[i];
                if (!Directory.Exists(text2))
                {
                    Directory.CreateDirectory(text2);
                }
            }
        }
        // The result is Folder plus FileName as given, so FileName may keep relative subfolders.
        string text3 = text + "\\" + FileName;
        if (File.Exists(text3))
        {
            switch (fileExistsAction)
            {
                case FileExistsAction.Delete:
                    InputOutputUtilities.DeleteFile(text3);
                    break;
                case FileExistsAction.DeleteOrAddIndex:
                    {
                        try
                        {
                            File.Delete(text3);
                            break;
                        }
                        catch (Exception)
                        {
                            // Numbered candidates are built from FileName's base name and
                            // extension and placed directly in Folder.
                            int num2 = 1;
                            do
                            {
                                string path = Path.GetFileNameWithoutExtension(FileName) + num2 + Path.GetExtension(FileName);
                                text3 = Path.Combine(text, path);
                                num2++;
                            }
                            while (File.Exists(text3));
                            break;
                        }
                    }
                case FileExistsAction.AddIndex:
                    {
                        int num = 1;
                        do
                        {
                            string path = Path.GetFileNameWithoutExtension(FileName) + num + Path.GetExtension(FileName);
                            text3 = Path.Combine(text, path);
                            num++;
                        }
                        while (File.Exists(text3));
                        break;
                    }
            }
        }
        return text3;
    }

    /// <summary>
    /// Returns only the configured product folder name, not a path.
    /// </summary>
    public static string GetToolNameFolderName()
    {
        string applicationData_ProductF = Resources.ApplicationData_ProductF18;
        return ConfigAppDomain.GetValue("ApplicationData_ProductF18", applicationData_ProductF);
    }

    public static string GetFolderNameInFolder(string FolderName, string Folder, FileExistsAction fileExistsAction)
    {
        // For Folder C:\X and FolderName "a\b", this creates C:\X\a and then C:\X\a\b, and returns
        // C:\X\a\b.
        string text = Path.Combine(Folder, FolderName);
        if (!Directory.Exists(text))
        {
            string[] array = FolderName.Split('\\');
            string text2 = Folder;
            for (int i = 0; i <= array.Length - 1; i++)
            {
                text2 = text2 + "\\" + array[i];
                if (!Directory.Exists(text2))
                {
                    Directory.CreateDirectory(text2);
                }
            }
        }
        return text;
    }

    /// <summary>
    /// Same existing-file handling as GetFileName, but rooted at &lt;ApplicationData&gt;\product
    /// with no sub-product, _HACK or StaticFolder lookup, and FileName is not passed through
    /// PrepareFileName.
    /// </summary>
    public static string GetFileNameInToolsFolder(string FileName, FileExistsAction fileExistsAction)
    {
        string folderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
        string applicationData_ProductF = Resources.ApplicationData_ProductF18;
        string productNameString = ConfigAppDomain.GetValue("ApplicationData_ProductF18", applicationData_ProductF);
        string path = Path.Combine(folderPath, productNameString);
        if (!Directory.Exists(path))
        {
            // The product name may itself contain backslashes, so each of its levels is created in
            // turn.
            string[] array = productNameString.Split('\\');
            string text = folderPath;
            for (int i = 0; i <= array.Length - 1; i++)
            {
                text = text + "\\" + array[i];
                if (!Directory.Exists(text))
                {
                    Directory.CreateDirectory(text);
                }
            }
        }
        string text2 = path + "\\" + FileName;
        if (File.Exists(text2))
        {
            switch (fileExistsAction)
            {
                case FileExistsAction.Delete:
                    InputOutputUtilities.DeleteFile(text2);
                    break;
                case FileExistsAction.DeleteOrAddIndex:
                    {
                        try
                        {
                            File.Delete(text2);
                            break;
                        }
                        catch (Exception)
                        {
                            int num2 = 1;
                            do
                            {
                                string path2 = Path.GetFileNameWithoutExtension(FileName) + num2 + Path.GetExtension(FileName);
                                text2 = Path.Combine(path, path2);
                                num2++;
                            }
                            while (File.Exists(text2));
                            break;
                        }
                    }
                case FileExistsAction.AddIndex:
                    {
                        int num = 1;
                        do
                        {
                            string path2 = Path.GetFileNameWithoutExtension(FileName) + num + Path.GetExtension(FileName);
                            text2 = Path.Combine(path, path2);
                            num++;
                        }
                        while (File.Exists(text2));
                        break;
                    }
            }
        }
        return text2;
    }

    /// <summary>
    /// Overwrites: resolving with DeleteIfExist removes any existing file in the configured
    /// sub-product folder before Serializer writes the new one.
    /// </summary>
    public static void SerializeXml(object oSerializationObject, string sFileName)
    {
        string fileName = GetFileName(sFileName, DeleteIfExist: true);
        Serializer.SerializeXml(oSerializationObject, fileName);
    }

    /// <summary>
    /// Uses the caller's product and sub-product folders instead of the configured ones, so
    /// ConfigAppDomain overrides have no effect here. The folder chain is created and any existing
    /// file is removed before writing.
    /// </summary>
    public static void SerializeXml(object oSerializationObject, string sFileName, string productFolder, string subProductFolder)
    {
        string path = Path.Combine(productFolder, subProductFolder);
        string folderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
        string path2 = Path.Combine(folderPath, path);
        if (!Directory.Exists(path2))
        {
            string[] array = path.Split('\\');
            string text = folderPath;
            for (int i = 0; i <= array.Length - 1; i++)
            {
                text = text + "\\" + array[i];
                if (!Directory.Exists(text))
                {
                    Directory.CreateDirectory(text);
                }
            }
        }
        string fullPath = GetFullPath(path2, sFileName, FileExistsAction.Delete);
        Serializer.SerializeXml(oSerializationObject, fullPath);
    }

    /// <summary>
    /// GetFileName with DeleteIfExist true already removes the file while resolving it, and creates
    /// the folder chain if it is missing.
    /// </summary>
    public static void DeleteFile(string sFileName)
    {
        string fileName = GetFileName(sFileName, DeleteIfExist: true);
        InputOutputUtilities.DeleteFile(fileName);
    }

    public static object? DeserializeXml(Type oSerializationClass, string sFileName)
    {
        // Resolving without deletion can still create the folder chain; a missing file gives null
        // without calling Serializer.
        string fileName = GetFileName(sFileName, DeleteIfExist: false);
        if (File.Exists(fileName))
        {
            return Serializer.DeserializeXml(oSerializationClass, fileName, throwException: false, useCanDeserializeToCheck: false);
        }
        return null;
    }

    /// <summary>
    /// Looks in &lt;ApplicationData&gt;\productFolder\subProductFolder without creating any folder,
    /// and returns null when the file is absent.
    /// </summary>
    public static object? DeserializeXml(Type oSerializationClass, string sFileName, string productFolder, string subProductFolder)
    {
        string path = Path.Combine(productFolder, subProductFolder);
        string fullPath = GetFullPath(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), path), sFileName, FileExistsAction.None);
        if (File.Exists(fullPath))
        {
            return Serializer.DeserializeXml(oSerializationClass, fullPath, throwException: false, useCanDeserializeToCheck: false);
        }
        return null;
    }

    /// <summary>
    /// FileExistsAction.None means this only builds the path; nothing on disk changes.
    /// </summary>
    public static string GetFilePath(string sFileName, string productFolder, string subProductFolder)
    {
        string path = Path.Combine(productFolder, subProductFolder);
        return GetFullPath(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), path), sFileName, FileExistsAction.None);
    }

    /// <summary>
    /// Shared existing-file policy for callers that already have a folder: no folders are created,
    /// and the result is folder, a backslash and FileName.
    /// </summary>
    public static string GetFullPath(string folder, string FileName, FileExistsAction fileExistsAction)
    {
        string path = folder + "\\" + FileName;
        if (File.Exists(path))
        {
            switch (fileExistsAction)
            {
                case FileExistsAction.Delete:
                    InputOutputUtilities.DeleteFile(path);
                    break;
                case FileExistsAction.DeleteOrAddIndex:
                    {
                        try
                        {
                            File.Delete(path);
                            break;
                        }
                        catch (Exception)
                        {
                            int num2 = 1;
                            do
                            {
                                string path2 = Path.GetFileNameWithoutExtension(FileName) + num2 + Path.GetExtension(FileName);
                                path = Path.Combine(folder, path2);
                                num2++;
                            }
                            while (File.Exists(path));
                            break;
                        }
                    }
                case FileExistsAction.AddIndex:
                    {
                        int num = 1;
                        do
                        {
                            string path2 = Path.GetFileNameWithoutExtension(FileName) + num + Path.GetExtension(FileName);
                            path = Path.Combine(folder, path2);
                            num++;
                        }
                        while (File.Exists(path));
                        break;
                    }
            }
        }
        return path;
    }

    /// <summary>
    /// Probes writability by creating, writing and deleting test_Permissions.txt; any exception,
    /// not only access denial, yields false. The probed folder uses the resource names directly, so
    /// ConfigAppDomain overrides do not change it.
    /// </summary>
    public static bool CheckWritePermissionsInApplicationDataFolder()
    {
        string folderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
        string path = Path.Combine(Resources.ApplicationData_ProductF18, Resources.ApplicationData_SubProductF18);
        string path2 = Path.Combine(folderPath, path);
        string path3 = path2 + "\\test_Permissions.txt";
        if (Directory.Exists(path2))
        {
            try
            {
                using (FileStream stream = new FileStream(path3, FileMode.Create))
                {
                    using (TextWriter textWriter = new StreamWriter(stream))
                    {
                        textWriter.WriteLine("some text");
                    }
                }
                File.Delete(path3);
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }
        else
        {
            // When the product\sub-product folder does not exist yet, the probe falls back to the
            // application data root itself.
            path3 = folderPath + "\\test_Permissions.txt";
            try
            {
                using (FileStream stream2 = new FileStream(path3, FileMode.Create))
                {
                    using (TextWriter textWriter2 = new StreamWriter(stream2))
                    {
                        textWriter2.WriteLine("sometext");
                    }
                }
                File.Delete(path3);
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Same create, write and delete probe as above, aimed at a caller-given folder.
    /// </summary>
    public static bool CheckWritePermissionsInApplicationDataFolder(string folder)
    {
        string path = folder + "\\test_Permissions.txt";
        if (Directory.Exists(folder))
        {
            try
            {
                using (FileStream stream = new FileStream(path, FileMode.Create))
                {
                    using (TextWriter textWriter = new StreamWriter(stream))
                    {
                        textWriter.WriteLine("some text");
                    }
                }
                File.Delete(path);
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Like the two-argument overload, but any exception turns into null, including one thrown
    /// while the folder chain is being created during path resolution.
    /// </summary>
    public static object? DeserializeXml(Type oSerializationClass, string sFileName, bool catchExceptions)
    {
        try
        {
            string fileName = GetFileName(sFileName, DeleteIfExist: false);
            if (File.Exists(fileName))
            {
                return Serializer.DeserializeXml(oSerializationClass, fileName, throwException: false, useCanDeserializeToCheck: false);
            }
            return null;
        }
        catch (Exception)
        {
            return null;
        }
    }

    /// <summary>
    /// Takes a full path as is; only this overload lets the caller choose the
    /// useCanDeserializeToCheck value passed to Serializer.
    /// </summary>
    public static object? DeserializeXmlFromPath(Type oSerializationClass, string fullPath, bool useCanDeserializeToCheck = false)
    {
        if (File.Exists(fullPath))
        {
            return Serializer.DeserializeXml(oSerializationClass, fullPath, throwException: false, useCanDeserializeToCheck);
        }
        return null;
    }

    /// <summary>
    /// Resolves without deleting, but still creates any missing folders.
    /// </summary>
    public static string GetFilePath(string sFileName)
    {
        return GetFileName(sFileName, DeleteIfExist: false);
    }

    /// <summary>
    /// Copies and then deletes. The destination is cleared first because File.Copy without an
    /// overwrite flag throws on an existing target. Every failure is swallowed, so a failed delete
    /// can leave the file under both names.
    /// </summary>
    public static void RenameFile(string pathOld, string pathNew)
    {
        try
        {
            string sourceFileName = GetFileName(pathOld, DeleteIfExist: false);
            string destFileName = GetFileName(pathNew, DeleteIfExist: true);
            File.Copy(sourceFileName, destFileName);
            File.Delete(sourceFileName);
        }
        catch (Exception)
        {
        }
    }

    public static void SerializeXmlWithPath(object oSerializationObject, string fullPath)
    {
        Serializer.SerializeXml(oSerializationObject, fullPath);
    }

    /// <summary>
    /// Writes to a temporary file, stamps it with the original creation and last-write times, then
    /// copies it over the target through InputOutputUtilities and removes the temporary file.
    /// </summary>
    public static void SerializeXmlWithPreservedDates(object oSerializationObject, string fullPath)
    {
        if (File.Exists(fullPath))
        {
            try
            {
                string fileTempName = FileNameUtils.GetFileTempName(fullPath);
                DateTime lastWriteTime = FileInfoUtils.GetLastWriteTime(fullPath);
                DateTime creationTime = FileInfoUtils.GetCreationTime(fullPath);
                Serializer.SerializeXml(oSerializationObject, fileTempName);
                FileInfoUtils.SetCreationTime(fileTempName, creationTime);
                FileInfoUtils.SetLastWriteTime(fileTempName, lastWriteTime);
                InputOutputUtilities.CopyFile(fileTempName, fullPath);
                InputOutputUtilities.DeleteFile(fileTempName);
            }
            catch
            {
                Serializer.SerializeXml(oSerializationObject, fullPath);
            }
        }
        else
        {
            Serializer.SerializeXml(oSerializationObject, fullPath);
        }
    }

    /// <summary>
    /// Path only: &lt;ApplicationData&gt;\productFolder\subProductFolder, with nothing created.
    /// </summary>
    public static string GetFolderPath(string productFolder, string subProductFolder)
    {
        string path = Path.Combine(productFolder, subProductFolder);
        return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), path);
    }

    /// <summary>
    /// Errors such as a locked file or a missing folder are swallowed.
    /// </summary>
    public static void DeleteFileByFullPath(string fullPath)
    {
        try
        {
            File.Delete(fullPath);
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Copies into the configured sub-product folder, replacing any file of that name; returns the
    /// new path, or an empty string when the copy throws.
    /// </summary>
    public static string CopyFile2IsolatedStorage(string sourceFullFileName, string destinationFileName)
    {
        string text = GetFileName(destinationFileName, DeleteIfExist: true);
        try
        {
            File.Copy(sourceFullFileName, text);
            return text;
        }
        catch
        {
        }
        return string.Empty;
    }

    /// <summary>
    /// Registers libraryPath in the host's library path table under "T4B " plus displayName.
    /// RemoveFromLibraryPath runs first and clears the bare, "T4B " and "T4R " forms, which is why
    /// the table is read again afterwards.
    /// </summary>
    public static void SetLibraryPaths(Autodesk.Revit.UI.UIControlledApplication application, string displayName, string libraryPath)
    {
        RemoveFromLibraryPath(application, displayName);
        IDictionary<string, string> libraryPaths = application.ControlledApplication.GetLibraryPaths();
        displayName = "T4B " + displayName;
        foreach (KeyValuePair<string, string> item in libraryPaths)
        {
            if (item.Key.Equals(displayName))
            {
                if (!item.Value.Equals(libraryPath))
                {
                    // Returning right after Remove and Add means the foreach never advances over
                    // the changed dictionary.
                    libraryPaths.Remove(item);
                    libraryPaths.Add(displayName, libraryPath);
                    application.ControlledApplication.SetLibraryPaths(libraryPaths);
                }
                // An entry that already has the same path is left alone, and the table is not
                // written back.
                return;
            }
        }
        libraryPaths.Add(displayName, libraryPath);
        application.ControlledApplication.SetLibraryPaths(libraryPaths);
    }

    public static void RemoveLibraryPath(Autodesk.Revit.UI.UIControlledApplication application, string displayName, string libraryPath)
    {
    }

    /// <summary>
    /// Removes displayName in all three forms (bare, "T4B " and "T4R "). The table is written back
    /// only if something was removed, and every error is swallowed.
    /// </summary>
    public static void RemoveFromLibraryPath(Autodesk.Revit.UI.UIControlledApplication application, string displayName)
    {
        try
        {
            IDictionary<string, string> libraryPaths = application.ControlledApplication.GetLibraryPaths();
            string key = "T4B " + displayName;
            bool flag = false;
            if (libraryPaths.ContainsKey(displayName))
            {
                libraryPaths.Remove(displayName);
                flag = true;
            }
            if (libraryPaths.ContainsKey(key))
            {
                libraryPaths.Remove(key);
                flag = true;
            }
            key = "T4R " + displayName;
            if (libraryPaths.ContainsKey(key))
            {
                libraryPaths.Remove(key);
                flag = true;
            }
            if (flag)
            {
                application.ControlledApplication.SetLibraryPaths(libraryPaths);
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// The name of the running feature for captions: the component's display name, followed by the
    /// active function when one is set.
    /// </summary>
    public static string GetFeatureDisplayString()
    {
        string displayName = ConfigAppDomain.GetComponentDisplayName();
        string activeFunction = ConfigAppDomain.GetActiveFunction();
        // A display name "X" with the active function "Y" gives "X - Y".
        return string.IsNullOrEmpty(activeFunction) ? displayName : displayName + " - " + activeFunction;
    }

    /// <summary>
    /// None keeps an existing file and returns its path. Delete removes it. AddIndex keeps it and
    /// picks a free numbered name. DeleteOrAddIndex tries to delete it and picks a numbered name
    /// only if the delete throws.
    /// </summary>
    public enum FileExistsAction
    {
        None = 0,
        Delete = 1,
        DeleteOrAddIndex = 2,
        AddIndex = 3
    }
}
