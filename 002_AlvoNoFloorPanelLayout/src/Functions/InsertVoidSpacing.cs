/*
 * Finds or loads the Generic Model family type used as a void spacing hole. GetVoidSpacing first
 * searches the project for types of the family named by voidSpacingName, ignoring case. It then
 * picks the type whose name equals that same name. If none is found, it loads "<name>.rfa" from
 * the given folder and reports a missing file or a failed load in an error dialog. Whatever is
 * found or loaded is returned only if its family's structural material type parameter holds the
 * integer 2; otherwise the result is null. GetHoleSymbol is the entry point and skips the lookup
 * entirely unless holes are requested.
 */
#region Namespaces
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Ac.Mui;
using System.IO;
using AlvoNo.Revit.Extentions.Utilities;
using AlvoNo.ElementExtentions;
using AlvoNo.ProgressBar;
using System.Windows.Forms;
using AlvoNo.ElementUtils;

#endregion

namespace AlvoNo.FloorPanelLayout.Functions
{
    public class InsertVoidSpacing
    {
        #region Fields
        private FamilySymbol _voidSpacing;
        Document _document;
        #endregion

        /// <summary>
        /// Get void spacing symbol from string
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="voidSpacingName"></param>
        /// <returns></returns>
        public static FamilySymbol GetVoidSpacing(Document doc, string voidSpacingName, string path)
        {
            FamilySymbol result = null;

            // Combines a class filter and a category filter, so only Generic Model family types
            // are collected.
            List<Element> symbols = new FilteredElementCollector(doc).OfClass(typeof(FamilySymbol)).
                OfCategory(BuiltInCategory.OST_GenericModel).ToList<Element>();
            Dictionary<string, FamilySymbol> dict = new Dictionary<string, FamilySymbol>();

            //fill out dictionary with symbols from project, if any
            for (int i = 0; i < symbols.Count; i++)
            {
                FamilySymbol symbol = symbols[i] as FamilySymbol;
                // Keys are lower-cased type names and only types of the requested family are kept.
                // When two types differ only in case, the first one collected wins.
                if (symbol != null && !dict.ContainsKey(symbol.Name.ToLower()) && symbol.FamilyName.ToLower() == voidSpacingName.ToLower())
                {
                    dict.Add(symbol.Name.ToLower(), symbol);
                }
            }

            //check if given symbol is present in project
            if (!dict.ContainsKey(voidSpacingName.ToLower()))
            {
                //hole is not present in project, try to load it
                string Path_VoidSpacing = Path.Combine(path, voidSpacingName + ".rfa");
                // With an empty name nothing is loaded and the result stays null.
                if (voidSpacingName != null && voidSpacingName.Length > 0)
                {
                    // A missing file hides the progress display first so the modal error box is
                    // visible, and null is returned.
                    if (!File.Exists(Path_VoidSpacing))
                    {
                        ProgressUtilities.Hide();
                        MessageBox.Show(string.Format(Localization.GetString("messageFileNotFound"), Path_VoidSpacing),
                        CurrentPackage.Package.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        result = null;
                    }
                    else
                    {
                        try
                        {
                            // The first attempt asks for the type named voidSpacingName. If it
                            // returns null, the fallback at the next step loads the whole family
                            // and takes its first type id.
                            result = FamilyLoaderUtilities.LoadFamilySymbolOverwriteParameters(doc, Path_VoidSpacing, voidSpacingName);
                            if (result == null)
                            {
                                LoadFamilyResult loaded = default(LoadFamilyResult);
                                Family family = FamilyLoaderUtilities.LoadFamilyOverwriteExisting(doc, Path_VoidSpacing, false, ref loaded);
                                if (family != null)
                                {
                                    result = doc.GetElement(family.GetFamilySymbolIds().FirstOrDefault()) as FamilySymbol;
                                }
                            }

                            if (result == null)
                            {
                                // Throwing here sends both failed load paths into the same catch,
                                // so the user sees one kind of error message and the result stays
                                // null.
                                throw new Exception(Localization.GetString("messageRfaLoadFail") + Path_VoidSpacing);
                            }
                        }
                        catch (Exception e)
                        {
                            // The progress window is hidden before showing the modal box,
                            // mirroring the missing-file branch.
                            if (Progress.IsShown)
                            {
                                Progress.Hide();
                            }
                            MessageBox.Show(string.Format(Localization.GetString("messageSpacingLoadError"), e.Message), CurrentPackage.Package.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
            }
            else
            {
                //hole is present, get it's type
                result = dict[voidSpacingName.ToLower()];
            }

            if (result != null)
            {
                //extra check that hole is actually a void, some family contributors shows one family as two different ones (void and normal) probably due to Autodesk bug
                Parameter familyStructuralParameter = ParameterUtilsAc.GetParameter(result.Family, BuiltInParameter.FAMILY_STRUCTURAL_MATERIAL_TYPE);
                // Both project types and freshly loaded types must pass this check. A type that
                // fails it is treated the same as one that was never found.
                if (familyStructuralParameter != null && familyStructuralParameter.StorageType == StorageType.Integer &&
                    familyStructuralParameter.AsInteger() == 2)
                {
                    return result;
                }
            }
            return null;
        }

        /// <summary>
        /// Used only by the command which adds holes to a floor.
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="insertHoles"></param>
        /// <param name="holeType"></param>
        /// <returns></returns>
        internal static FamilySymbol GetHoleSymbol(Document doc, bool insertHoles, string holeType, string path)
        {
            // A null folder becomes empty, so Path.Combine yields just "<name>.rfa", which is a
            // relative path.
            if (path == null)
            {
                path = string.Empty;
            }
            // Returns null without any lookup or loading when holes are disabled or no hole type
            // name is given.
            return insertHoles && holeType != null ? GetVoidSpacing(doc, holeType, path) : null;
        }
    }
}
