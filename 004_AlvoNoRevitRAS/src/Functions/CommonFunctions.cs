using Ac.Mui;
using AlvoNo.ElementExtentions;
using AlvoNo.ElementUtils;
using AlvoNo.Geometry;
using AlvoNo.Revit.Extentions.Common.Forms;
using AlvoNo.Revit.Extentions.Utilities;
using AlvoNo.Revit.RAS.Forms;
using AlvoNo.Revit.UnitUtilities;
using AlvoNo.Utilities;
using AlvoNo.Utilities.AppDomainUtils;
using AlvoNo.Utilities.Extensions;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.UI;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace AlvoNo.Revit.RAS.Functions
{
    /// <summary>
    /// Has only static members and no instance state; each method takes what it needs from its
    /// arguments, the active UI document or configuration files on disk.
    /// </summary>
    public class CommonFunctions
    {
        /// <summary>
        /// Stored as an int and cast to BuiltInParameter when CheckIfRoomBoundingForElementIsSet
        /// reads the link type's room-bounding setting.
        /// </summary>
        private const int RoomBoundingParameterId = -1001007;

        #region Methods

        /// <summary>
        /// Checks the "Room Bounding" setting of the link type the room belongs to.
        /// </summary>
        /// <param name="allDocumentInformationData">Linked documents information.</param>
        /// <param name="roomBoundingNotSet">Value returned if the setting can't be read.</param>
        /// <param name="r">Room instance.</param>
        /// <returns>True if room bounding isn't set.</returns>
        public static bool CheckIfRoomBoundingForElementIsSet(List<DocumentInfo> allDocumentInformationData, bool roomBoundingNotSet, Room r)
        {
            // The outer catch turns any unexpected failure into true, the same value the method
            // uses for "not set".
            try
            {
                // Asks DocumentInfo for the link entries matching the room; when none come back,
                // roomBoundingNotSet is returned exactly as passed in.
                var installations = DocumentInfo.GetLinkedDocumentEPP(allDocumentInformationData, r);
                if (installations != null && installations.Count > 0)
                {
                    // With several link instances, each readable parameter overwrites the result,
                    // so the last one read decides.
                    foreach (var docI in installations)
                    {
                        if (docI != null && docI.LinkDocInst != null)
                        {
                            try
                            {
                                // The parameter is read from the type element of the link
                                // instance, looked up in docI.Doc, not from the instance itself.
                                Parameter roomBounding = ParameterUtilsAc.GetParameter(
                                    ElementInfoUtils.GetObjectTypeAsElement(docI.LinkDocInst, docI.Doc), (BuiltInParameter)RoomBoundingParameterId);
                                // A missing parameter, or an exception swallowed by the inner
                                // catch, keeps the value from the previous instance or the
                                // caller's default.
                                if (roomBounding != null)
                                {
                                    // Only the integer 1 counts as set; 0 or any other value makes
                                    // the result true.
                                    roomBoundingNotSet = roomBounding.AsInteger() != 1;
                                }
                            }
                            catch { }
                        }
                    }
                }
                return roomBoundingNotSet;
            }
            catch { return true; }
        }

        /// <summary>
        /// This is the main command for "Room" & "Space" division.
        /// </summary>
        /// <param name="document">Project document</param>
        /// <param name="spaces">Modified spaces to divide</param>
        /// <param name="splitedElementsCount">For division statistics</param>
        public static bool SpaceDivisionInvokation(Document document, List<Autodesk.Revit.DB.Mechanical.Space> spaces, ref int splitedElementsCount, ref bool cancel)
        {
            // Stays null unless the user confirms a row whose text matches a collected level name;
            // only then are spaces divided.
            Level separatingElevation = null;
            var total_levels = LevelUtils.GetLevelsFromDocument(document);
            // Keyed by level id, so a level that crosses several spaces is offered only once.
            var used_levels = new Dictionary<Int64, Level>();
            foreach (var space in spaces)
            {
                foreach (var le in total_levels)
                {
                    // A level qualifies only when it lies strictly between a space's base level
                    // and its upper limit. For example, with base 0, upper limit 8 and levels at
                    // 0, 4 and 8, only the level at 4 is added; equal elevations fail the strict
                    // comparisons.
                    if (space != null && le != null &&
                    LevelUtils.Level(space).Elevation < le.Elevation &&
                    space.UpperLimit.Elevation > le.Elevation &&
                    !used_levels.ContainsKey(le.Id.IntOrLong()))
                    {
                        used_levels.Add(le.Id.IntOrLong(), le);
                    }
                }
            }
            // When no level lies inside any space there is nothing to split, so the user is told
            // and cancel is set for the caller before returning false.
            if (used_levels == null || used_levels != null && used_levels.Count == 0)
            {
                MessageBox.Show(Localization.GetString("messageNolevelsForSplit"), ConfigAppDomain.GetComponentName(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                cancel = true;
                return false;
            }
            else
            {
                // A single-column table of level names, sorted by the same localized caption that
                // names the column, feeds the selection dialog.
                var dt = new DataTable();
                dt.Columns.Add(Localization.GetString("globalCaptionLevels"));
                foreach (var level in used_levels)
                {
                    // Only the name goes into the table, so the chosen row is mapped back to a
                    // level by comparing names below.
                    dt.Rows.Add(new object[] { level.Value.Name });
                }
                dt.DefaultView.Sort = Localization.GetString("globalCaptionLevels");
                // The bool, width and caption arrays each have one entry for the single column;
                // the window is 350 by 300.
                FormShowData form = new FormShowData(dt.DefaultView, Localization.GetString("SelectLevelForDivisionForm"),
                    DataGridViewSelectionMode.FullRowSelect, new bool[] { true }, new int[] { 250 }, new string[] { Localization.GetString("globalCaptionLevels") }, 1, new System.Drawing.Size(350, 300));
                // Only one level may be selected, and Ctrl+click clears the selection through
                // dataGrid_CellMouseDown.
                form.dataGrid.MultiSelect = false;
                form._msg.Visible = false;
                form.dataGrid.CellMouseDown += dataGrid_CellMouseDown;
                form.ShowDialog();
                // Any dialog result other than OK returns false without setting cancel, unlike the
                // no-levels case.
                if (form.DialogResult == DialogResult.OK)
                {
                    var dataGridViewSelected = form.dataGrid.SelectedRows;
                    if (dataGridViewSelected != null)
                    {
                        // A row is used only if exactly one is selected.
                        if (dataGridViewSelected.Count == 1)
                        {
                            // The selected cell's text is matched against level names; if two
                            // collected levels share a name, the last one in the dictionary wins.
                            string discipline = dataGridViewSelected[0].Cells[Localization.GetString("globalCaptionLevels")].Value.ToString();
                            foreach (var item in used_levels)
                            {
                                if (discipline.Equals(item.Value.Name))
                                {
                                    separatingElevation = item.Value;
                                }
                            }
                        }
                    }
                }
                else
                {
                    return false;
                }
                // If OK was pressed with no matching row, separatingElevation is still null,
                // nothing is divided and the method still returns true.
                if (separatingElevation != null && spaces.Count > 0)
                {
                    foreach (var space in spaces)
                    {
                        // DivideSpaceByLevel skips spaces the chosen level does not cross, and
                        // splitedElementsCount grows only for spaces actually split.
                        DivideSpaceByLevel(space, separatingElevation, document, ref splitedElementsCount);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Mouse-down handler for the level grid: with Ctrl held the whole selection is cleared, so
        /// Ctrl+click deselects instead of extending the selection; any error is ignored.
        /// </summary>
        private static void dataGrid_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
                    (sender as DataGridView).ClearSelection();
            }
            catch { }
        }

        /// <summary>
        /// This method divides <paramref name="space"/> element if needed & matches the parameters of the new element.
        /// </summary>
        /// <param name="space">Division element.</param>
        /// <param name="separationLevel">Element will be divided through <paramref name="space"/> element with this Level elevation.</param>
        /// <param name="document">If the <paramref name="space"/> is divided, new element wll be created into this element-Revit document.</param>
        /// <param name="splitedElementsCount">How many time the <paramref name="space"/> is divided (Statistic perspective).</param>
        /// <returns>True if division has kicked in, otherwise it is False.</returns>
        public static bool DivideSpaceByLevel(Space space, Level separationLevel, Autodesk.Revit.DB.Document document, ref int splitedElementsCount)
        {
            // A null space, base level, upper limit, separation level or document returns false
            // without touching the model.
            if (space != null && LevelUtils.Level(space) != null && space.UpperLimit != null && separationLevel != null && document != null)
            {
                try
                {
                    // Uses the same strict-between test as SpaceDivisionInvokation, plus id checks
                    // against the space's own base and upper-limit levels.
                    if (LevelUtils.Level(space).Elevation < separationLevel.Elevation &&
                    space.UpperLimit.Elevation > separationLevel.Elevation &&
                    space.LevelId.IntOrLong() != separationLevel.Id.IntOrLong() &&
                    space.UpperLimit.Id.IntOrLong() != separationLevel.Id.IntOrLong())
                    {
                        // Only spaces located at a point can be split, because the new space is
                        // created at that point's X and Y; any other location returns false.
                        if ((space.Location is LocationPoint locationPtOfSpace) == true)
                        {
                            // Worked example: base at 0, upper limit L8 at 8, separation level L4
                            // at 4. The original keeps 0 to 4 with upper limit L4, and the new
                            // space sits on L4 with upper limit L8. The old upper limit is saved
                            // here before it is overwritten.
                            Level l = space.UpperLimit;
                            space.UpperLimit = separationLevel;
                            XYZ point_Level = locationPtOfSpace.Point;
                            UV point = new UV(point_Level.X, point_Level.Y);
                            // Creating a space changes the model, so the caller must already have
                            // an open transaction. Any failure here is caught and returns false,
                            // possibly after the original's upper limit was already changed.
                            var newSpace = document.Create.NewSpace(separationLevel, point);
                            newSpace.UpperLimit = l;
                            // Copies parameters from the original space onto the new one; the
                            // three flags are passed as false, true, true, and their effect is
                            // defined in SpatialElementUtils.
                            SpatialElementUtils.MatchSpaceRoomParameters(space, newSpace, false, true, true);
                            // Set after matching, so any offset the match brought over is replaced
                            // by zero and the new space starts at the separation level.
                            newSpace.BaseOffset = 0;
                            splitedElementsCount++;
                            return true;
                        }
                    }
                }
                catch { return false; }
            }
            return false;
        }

        /// <summary>
        /// Reads <see cref="RoomSpaceConfigurationMembers"/> configuration XML.
        /// </summary>
        /// <param name="configurationFile">Configuration file name.</param>
        /// <returns>If can not be read, creates new empty <see cref="RoomSpaceConfigurationMembers"/> object.</returns>
        public static RoomSpaceConfigurationMembers DeserializeConfigurationFile(string configurationFile)
        {
            // The outer catch returns null, so callers of this method, unlike callers of
            // GetSavedSettings, must handle a null result.
            try
            {
                RoomSpaceConfigurationMembers configurationFileMembers = new RoomSpaceConfigurationMembers();
                try
                {
                    // A read or parse failure is folded into the null case below instead of being
                    // thrown.
                    configurationFileMembers = (RoomSpaceConfigurationMembers)ApplicationData.DeserializeXml(configurationFileMembers.GetType(), configurationFile);
                }
                catch
                {
                    configurationFileMembers = null;
                }
                if (configurationFileMembers == null)
                {
                    // The fallback object gets 4000 millimetres converted by
                    // DUT_MILLIMETERS_ToApi; the other two constructor values are zero.
                    double hDefault = 4000.0.DUT_MILLIMETERS_ToApi();
                    return new RoomSpaceConfigurationMembers(0, 0, hDefault);
                }
                else
                {
                    return configurationFileMembers; // Deserpircau pagal file path
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Resolves the folder and types file for a spatial type and writes both through ref.
        /// Returns false when the user cancels the fallback prompt, or when the fallback file is
        /// missing and messages are on. With showMessages false it skips the prompt, goes straight
        /// to the ISO fallback and returns true even if that file is absent.
        /// </summary>
        public static bool GetInitialDirectoryAndFile(DisplayUnit displayUnit, string initialTypesFile, string types, string spatial_type, ref string initialDirectory, ref string initialFile, bool showMessages = true)
        {
            // The library folder name depends on the display unit and is appended to the installed
            // library location whenever the configured path can't be used.
            string library_name = LibraryUtilities.GetLibraryName(displayUnit);
            initialDirectory = string.Empty;

            var dataInformation = new DataLoadConfigurationFields();
            try
            {
                // DataLoadConfiguration.xml may hold a library path; an unreadable file is treated
                // like a missing one.
                dataInformation = (DataLoadConfigurationFields)ApplicationData.DeserializeXml(dataInformation.GetType(), "DataLoadConfiguration.xml");
            }
            catch
            {
                dataInformation = null;
            }
            if (dataInformation == null)
            {
                initialDirectory = System.IO.Path.Combine(LibraryUtilities.GetInstalledLibraryLocation(CurrentComponent.InstalledComponent?.LibraryLocation), library_name);
            }
            else
            {
                try
                {
                    // The configured path is used only if it is non-empty and exists on disk; any
                    // other case, including an exception, falls back to the installed library
                    // folder.
                    if (!string.IsNullOrEmpty(dataInformation.Path) && Directory.Exists(dataInformation.Path))
                    {
                        initialDirectory = dataInformation.Path;
                    }
                    else
                    {
                        initialDirectory = System.IO.Path.Combine(LibraryUtilities.GetInstalledLibraryLocation(CurrentComponent.InstalledComponent?.LibraryLocation), library_name);
                    }
                }
                catch
                {
                    initialDirectory = System.IO.Path.Combine(LibraryUtilities.GetInstalledLibraryLocation(CurrentComponent.InstalledComponent?.LibraryLocation), library_name);
                }
            }

            // The region name is upper-cased into a file prefix. For example, region "xx" with
            // types "Room_Types" gives the prefix "XX.Room_Types" and the default name "XX."
            // followed by initialTypesFile.
            string rgn = RegionUtils.GetRegionName("");
            string initialTypesFile_with_rgn = rgn.ToUpper() + "." + initialTypesFile;
            string space_types = rgn.ToUpper() + "." + types;
            // Lists top-level .txt files only. A missing directory makes this call throw, and
            // nothing here catches it, so the exception reaches the caller.
            string[] fileNames_df = Directory.GetFiles(initialDirectory, "*.txt", SearchOption.TopDirectoryOnly);
            foreach (var fileName in fileNames_df)
            {
                try
                {
                    // Splitting on the backslash leaves the bare file name. Matching ignores case
                    // and takes the first file that starts with the prefix, in the order GetFiles
                    // returns them.
                    var name = fileName.Split('\\').Last();
                    if (name.ToLower().Contains(space_types.ToLower()) && name.ToLower().StartsWith(space_types.ToLower()))
                    {
                        initialTypesFile_with_rgn = name;
                        break;
                    }
                }
                catch { }
            }
            // If no file matched, the default name built above is used, whether or not it exists.
            initialFile = System.IO.Path.Combine(initialDirectory, initialTypesFile_with_rgn);

            // A missing region file leads to the ISO fallback; with showMessages true the user
            // must first confirm with OK.
            if (!File.Exists(initialFile))
            {
                // The message is filled with the spatial type, the searched directory and the
                // region name.
                if (showMessages && MessageBox.Show(string.Format(Localization.GetString("messageInitialFileWasNotFoundDefaultFileWillBeUsed"), spatial_type, initialDirectory, rgn), ConfigAppDomain.GetComponentName(), MessageBoxButtons.OKCancel, MessageBoxIcon.Information) != DialogResult.OK)
                {
                    return false;
                }
                else
                {
                    // The fallback always uses the installed library, ignoring any configured
                    // path, and repeats the prefix scan with "ISO." in place of the region.
                    initialDirectory = System.IO.Path.Combine(LibraryUtilities.GetInstalledLibraryLocation(CurrentComponent.InstalledComponent?.LibraryLocation), library_name);
                    initialTypesFile_with_rgn = "ISO." + initialTypesFile; space_types = "ISO." + types;
                    foreach (var fileName in Directory.GetFiles(initialDirectory, "*.txt", SearchOption.TopDirectoryOnly))
                    {
                        try
                        {
                            var name = fileName.Split('\\').Last();
                            if (name.ToLower().Contains(space_types.ToLower()) && name.ToLower().StartsWith(space_types.ToLower()))
                            {
                                initialTypesFile_with_rgn = name;
                                break;
                            }
                        }
                        catch { }
                    }
                    initialFile = System.IO.Path.Combine(initialDirectory, initialTypesFile_with_rgn);
                    // A missing fallback file fails the method only when messages are shown.
                    if (!File.Exists(initialFile) && showMessages)
                    {
                        MessageBox.Show(string.Format(Localization.GetString("messageDefaultFileNotFound"), initialFile), ConfigAppDomain.GetComponentName(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Returns the data-load settings from DataLoadConfiguration.xml. When the file can't be
        /// read, it returns a new object pointing at the installed "Metric" library folder with
        /// both project flags off, never null.
        /// </summary>
        public static DataLoadConfigurationFields GetDataLoadConfigurationSettings()
        {
            var dataInformation = new DataLoadConfigurationFields();
            try
            {
                dataInformation = (DataLoadConfigurationFields)ApplicationData.DeserializeXml(dataInformation.GetType(),
                    "DataLoadConfiguration.xml");
            }
            catch
            {
                dataInformation = null;
            }
            if (dataInformation == null)
            {
                // This default uses the fixed "Metric" folder, whereas GetInitialDirectoryAndFile
                // derives the folder from the display unit.
                string lib = "Metric";
                dataInformation = new DataLoadConfigurationFields(System.IO.Path.Combine(
                    LibraryUtilities.GetInstalledLibraryLocation(CurrentComponent.InstalledComponent?.LibraryLocation), lib))
                {
                    RoomFromProject = false,
                    SpaceFromProject = false,
                };
            }
            return dataInformation;
        }

        /// <summary>
        /// Overrides Room/Space Top Level/Limit search method. Looks up for a plane and after for linked document elements.
        /// </summary>
        /// <param name="placedRoomSpace">Room or Space instance.</param>
        /// <param name="defaultH">Room or Space height value.</param>
        /// <param name="lowerElement">Element was found during down lookup in linked documents (if value not null and, otherwise is null).</param>
        /// <param name="upperElement">Element was found during up lookup in linked documents (if value not null and, otherwise is null).</param>
        private static void LookForUpperLimit(UIApplication uiApp,
            Element placedRoomSpace, double defaultH, Level insertionLevel, XYZ pickedPoint,
            ref Level newUpperLevel, Element lowerElement, ref Element upperElement)
        {
            // Without a bounding box nothing is searched, and newUpperLevel and upperElement stay
            // as passed.
            BoundingBoxXYZ bBox = placedRoomSpace.get_BoundingBox(null);
            if (bBox != null)
            {
                // Searches every document from GetAllDocuments; linklist lets linked hits be
                // matched to their link instances.
                var allDocs = DocumentUtils.GetAllDocuments(uiApp.ActiveUIDocument.Document);

                var linkedDocuments = DocumentUtils.GetLinkedDocumentsInstances(uiApp.ActiveUIDocument.Document);
                var linklist = DocumentInfo.GetLinkedDocumentsInformation(uiApp.ActiveUIDocument.Document,
                    DocumentUtils.GetLinkedDocumentsFromLinkElements(linkedDocuments, uiApp.ActiveUIDocument.Document));

                // The probe sits at the plan centre of the bounding box.
                XYZ midP = 0.5 * (bBox.Min + bBox.Max);
                double half = defaultH / 2;
                XYZ MinPa = null;
                XYZ MaxPa = null;
                XYZ topPoint = null;
                XYZ bottomPoint = null;
                // The probe box is 2 by 2 internal units in plan around that centre and runs 100
                // units up from the picked point's Z, or from the bounding-box bottom when no
                // point was picked. The test line follows the same vertical; for example, picked Z
                // 10 gives a box and a line from 10 to 110.
                if (pickedPoint != null)
                {
                    MinPa = new XYZ(midP.X - 1, midP.Y - 1, pickedPoint.Z);
                    MaxPa = new XYZ(midP.X + 1, midP.Y + 1, pickedPoint.Z + 100);
                    topPoint = new XYZ(midP.X, midP.Y, pickedPoint.Z);
                    bottomPoint = new XYZ(midP.X, midP.Y, pickedPoint.Z + 100);
                }
                else
                {
                    MinPa = new XYZ(midP.X - 1, midP.Y - 1, bBox.Min.Z);
                    MaxPa = new XYZ(midP.X + 1, midP.Y + 1, bBox.Min.Z + 100);
                    topPoint = new XYZ(midP.X, midP.Y, bBox.Min.Z);
                    bottomPoint = new XYZ(midP.X, midP.Y, bBox.Min.Z + 100);
                }
                Line mLine = LineUtils.NewLineBound(topPoint, bottomPoint);
                // The bounding-box filter only preselects; an element counts as a hit only if the
                // vertical line actually intersects it.
                var bounding = new BoundingBoxIntersectsFilter(new Outline(MinPa, MaxPa));

                Level upperLevel = null;

                List<Element> elementList = new List<Element>();
                foreach (var doc in allDocs)
                {
                    if (doc != null)
                    {
                        var collect = new FilteredElementCollector(doc)
                            .WherePasses(bounding).WhereElementIsNotElementType().WhereElementIsViewIndependent().ToElements();
                        foreach (Element item in collect)
                        {
                            // Candidates are floors, roofs, CeilingAndFloor elements and
                            // structural foundations matched by category id; anything else, or a
                            // candidate without a level, is ignored.
                            if (item != null && (item is Floor || item is RoofBase || item is CeilingAndFloor ||
                                (item.Category != null && item.Category.Id != null && item.Category.Id.IntOrLong() == (int)BuiltInCategory.OST_StructuralFoundation)))
                            {
                                if (LevelUtils.Level(item) != null)
                                {
                                    bool intersectionFound = false;
                                    // An element reached through link instances is tested once per
                                    // instance, with the line mapped through that instance's
                                    // transform; a hit from any instance is enough.
                                    var installations = DocumentInfo.GetLinkedDocumentEPP(linklist, item);
                                    if (installations != null && installations.Count > 0)
                                    {
                                        foreach (var docI in installations)
                                        {
                                            if (docI != null && docI.LinkDocInst != null)
                                            {
                                                try
                                                {
                                                    var tfTop = docI.LinkDocInst.GetTransform().OfPoint(topPoint);
                                                    var tfBottom = docI.LinkDocInst.GetTransform().OfPoint(bottomPoint);
                                                    var lineTF = LineUtils.NewLineBound(tfTop, tfBottom);
                                                    var interPoints = IntersectionUtils.FindIntersectionsMethod(lineTF, item);
                                                    if (interPoints != null && interPoints.Count > 0)
                                                    {
                                                        intersectionFound = true;
                                                    }
                                                }
                                                catch { }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // A host element is tested against the untransformed line;
                                        // an exception in the test counts as no hit.
                                        try
                                        {
                                            var interPoints = IntersectionUtils.FindIntersectionsMethod(mLine, item);
                                            if (interPoints != null && interPoints.Count > 0)
                                            {
                                                intersectionFound = true;
                                            }
                                        }
                                        catch { }
                                    }

                                    if (intersectionFound)
                                    {
                                        elementList.Add(item);
                                    }
                                }
                            }
                        }
                    }
                }
                // Chooses among the hits; without an insertion level nothing is chosen.
                if (elementList != null && elementList.Count > 0 && insertionLevel != null)
                {
                    double val = double.MaxValue;
                    foreach (Element item in elementList)
                    {
                        if (item != null)
                        {
                            // lowerElement, found by the downward lookups, is excluded so the same
                            // slab can't serve as both bottom and top.
                            if (lowerElement == null || (lowerElement != null && item.Id.IntOrLong() != lowerElement.Id.IntOrLong()))
                            {
                                try
                                {
                                    // The element's level is snapped to a level of the active
                                    // document by elevation, so linked levels map onto host
                                    // levels; only levels above insertionLevel qualify.
                                    var inscw = LevelUtils.GetLevel(item);
                                    if (inscw != null)
                                    {
                                        inscw = LevelUtils.GetLevelByElevationOrNearest(inscw.Elevation, true, uiApp.ActiveUIDocument.Document);
                                        if (inscw != null && inscw.Elevation > insertionLevel.Elevation)
                                        {
                                            // plane_h is the height above the active view's level,
                                            // and the smallest wins. For example, a view level at
                                            // 3 and candidates at 6 and 9 give 3 and 6, so the
                                            // level at 6 is chosen. A value within 0.0001 of zero
                                            // replaces the choice even when it isn't smaller. With
                                            // no view level every plane_h is 0, so the last
                                            // candidate wins.
                                            double plane_h = 0;
                                            if (uiApp.ActiveUIDocument.ActiveView.GenLevel != null)
                                            {
                                                plane_h = inscw.Elevation - uiApp.ActiveUIDocument.ActiveView.GenLevel.Elevation;
                                            }
                                            if (plane_h < val || (plane_h > -0.0001 && plane_h < 0.0001))
                                            {
                                                val = plane_h;
                                                upperLevel = inscw;
                                                upperElement = item;
                                            }
                                        }
                                    }
                                }
                                catch { }
                            }
                        }
                    }
                }
                // newUpperLevel changes only when a candidate was found; upperElement was set
                // together with it inside the loop.
                if (upperLevel != null)
                {
                    newUpperLevel = upperLevel;
                }
            }
        }

        /// <summary>
        /// Overrides Room/Space Top Level/Limit search method. Looks up for plane/linked document elements, if <paramref name="lowerElement"/> wasn't found by other method.
        /// </summary>
        public static void LookUpForLowerFloors(XYZ pickedPoint, BoundingBoxXYZ bBox, List<Document> allDocs, XYZ midP, double half, ref Level checkLevel, UIApplication uiApp, ref Element lowerElement)
        {
            // The whole search sits inside one catch, so a failure leaves checkLevel and
            // lowerElement at whatever had been set before it.
            BoundingBoxIntersectsFilter bounding;
            try
            {
                var linkedDocuments = DocumentUtils.GetLinkedDocumentsInstances(uiApp.ActiveUIDocument.Document);
                var linklist = DocumentInfo.GetLinkedDocumentsInformation(uiApp.ActiveUIDocument.Document,
                    DocumentUtils.GetLinkedDocumentsFromLinkElements(linkedDocuments, uiApp.ActiveUIDocument.Document));

                XYZ MinPa = null;
                XYZ MaxPa = null;
                XYZ topPoint = null;
                XYZ bottomPoint = null;
                // With a picked point, the box runs from its Z up by half the default height, and
                // the line runs from Z+100 down to Z. Without a picked point, the probe points
                // stay null.
                if (pickedPoint != null)
                {
                    MinPa = new XYZ(midP.X - 1, midP.Y - 1, pickedPoint.Z);
                    MaxPa = new XYZ(midP.X + 1, midP.Y + 1, pickedPoint.Z + half);
                    topPoint = new XYZ(midP.X, midP.Y, pickedPoint.Z + 100);
                    bottomPoint = new XYZ(midP.X, midP.Y, pickedPoint.Z);
                }
                Line mLine = LineUtils.NewLineBound(topPoint, bottomPoint);
                bounding = new BoundingBoxIntersectsFilter(new Outline(MinPa, MaxPa));
                // checkLevel is cleared before searching, while lowerElement is only replaced when
                // a hit is chosen, never cleared.
                checkLevel = null;

                List<Element> elementList = new List<Element>();
                foreach (var doc in allDocs)
                {
                    if (doc != null)
                    {
                        var collect = new FilteredElementCollector(doc).WherePasses(bounding).WhereElementIsNotElementType().WhereElementIsViewIndependent().ToElements();
                        foreach (Element item in collect)
                        {
                            if (item != null && (item is Floor || item is RoofBase || item is CeilingAndFloor ||
                                (item.Category != null && item.Category.Id != null && item.Category.Id.IntOrLong() == (int)BuiltInCategory.OST_StructuralFoundation)))
                            {
                                if (LevelUtils.Level(item) != null)
                                {
                                    bool intersectionFound = false;
                                    // Linked candidates are tested per link instance with a
                                    // transformed line, as in LookForUpperLimit.
                                    var installations = DocumentInfo.GetLinkedDocumentEPP(linklist, item);
                                    if (installations != null && installations.Count > 0)
                                    {
                                        foreach (var docI in installations)
                                        {
                                            if (docI != null && docI.LinkDocInst != null)
                                            {
                                                try
                                                {
                                                    var tfTop = docI.LinkDocInst.GetTransform().OfPoint(topPoint);
                                                    var tfBottom = docI.LinkDocInst.GetTransform().OfPoint(bottomPoint);
                                                    var lineTF = LineUtils.NewLineBound(tfTop, tfBottom);
                                                    var interPoints = IntersectionUtils.FindIntersectionsMethod(lineTF, item);
                                                    if (interPoints != null && interPoints.Count > 0)
                                                    {
                                                        intersectionFound = true;
                                                    }
                                                }
                                                catch { }
                                            }
                                        }
                                    }
                                    else
                                    { 
                                        try
                                        {
                                            var interPoints = IntersectionUtils.FindIntersectionsMethod(mLine, item);
                                            if (interPoints != null && interPoints.Count > 0)
                                            {
                                                intersectionFound = true;
                                            }
                                        }
                                        catch { }
                                    }
                                    
                                    if (intersectionFound)
                                    {
                                        elementList.Add(item);
                                    }
                                }
                            }
                        }
                    }
                }
                // Here plane_h is the active view level minus the candidate level, so the
                // candidate closest below the view level wins. For example, a view level at 10 and
                // candidates at 0 and 4 give 10 and 6, which chooses 4. A candidate above the view
                // level gives a negative value and beats any candidate below it. There is no
                // insertion-level bound and no element exclusion in this method.
                if (elementList != null && elementList.Count > 0)
                {
                    double val = double.MaxValue;
                    foreach (Element item in elementList)
                    {
                        if (item != null)
                        {
                            Level inscw = LevelUtils.GetLevel(item);
                            if (inscw != null)
                            {
                                inscw = LevelUtils.GetLevelByElevationOrNearest(inscw.Elevation, true, uiApp.ActiveUIDocument.Document);
                                if (inscw != null)
                                {
                                    double plane_h = 0;
                                    if (uiApp.ActiveUIDocument.ActiveView.GenLevel != null)
                                    {
                                        plane_h = uiApp.ActiveUIDocument.ActiveView.GenLevel.Elevation - inscw.Elevation;
                                    }
                                    if (plane_h < val || (plane_h > -0.0001 && plane_h < 0.0001))
                                    {
                                        val = plane_h;
                                        checkLevel = inscw;
                                        lowerElement = item;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Overrides Room/Space bottom boundary search method. Looks down for plane/linked document elements.
        /// </summary>
        public static void LookDownForLowerFloors(XYZ pickedPoint, BoundingBoxXYZ bBox, List<Document> allDocs, XYZ midP, double half, ref Level checkLevel, UIApplication uiApp, ref Element lowerElement)
        {
            // Unlike LookUpForLowerFloors, there is no outer catch here, so failures outside the
            // per-element tests reach the caller.
            BoundingBoxIntersectsFilter bounding;
            XYZ MinPa = null;
            XYZ MaxPa = null;
            XYZ topPoint = null;
            XYZ bottomPoint = null;
            // The box spans from half the default height below the picked Z up to the picked Z,
            // and the line runs from 100 below up to it. For example, Z 10 with half 6.5 gives a
            // box from 3.5 to 10 and a line from -90 to 10.
            if (pickedPoint != null)
            {
                MinPa = new XYZ(midP.X - 1, midP.Y - 1, pickedPoint.Z - half);
                MaxPa = new XYZ(midP.X + 1, midP.Y + 1, pickedPoint.Z);
                topPoint = new XYZ(midP.X, midP.Y, pickedPoint.Z - 100);
                bottomPoint = new XYZ(midP.X, midP.Y, pickedPoint.Z);
            }

            var linkedDocuments = DocumentUtils.GetLinkedDocumentsInstances(uiApp.ActiveUIDocument.Document);
            var linklist = DocumentInfo.GetLinkedDocumentsInformation(uiApp.ActiveUIDocument.Document,
                DocumentUtils.GetLinkedDocumentsFromLinkElements(linkedDocuments, uiApp.ActiveUIDocument.Document));

            Line mLine = LineUtils.NewLineBound(topPoint, bottomPoint);

            bounding = new BoundingBoxIntersectsFilter(new Outline(MinPa, MaxPa));
            // Cleared before searching, so a null result tells CheckPlacingPointLevel that nothing
            // was found below.
            checkLevel = null;

            List<Element> elementList = new List<Element>();
            foreach (var doc in allDocs)
            {
                if (doc != null)
                {
                    var collect = new FilteredElementCollector(doc).
                        WherePasses(bounding).WhereElementIsNotElementType().
                        WhereElementIsViewIndependent().ToElements();
                    foreach (Element item in collect)
                    {
                        if (item != null && (item is Floor || item is RoofBase || item is CeilingAndFloor ||
                            (item.Category != null && item.Category.Id != null && item.Category.Id.IntOrLong() == (int)BuiltInCategory.OST_StructuralFoundation)))
                        {
                            if (LevelUtils.Level(item) != null)
                            {
                                bool intersectionFound = false;
                                // Linked candidates are tested per link instance with a
                                // transformed line; host ones use mLine directly.
                                var installations = DocumentInfo.GetLinkedDocumentEPP(linklist, item);
                                if (installations != null && installations.Count > 0)
                                {
                                    foreach (var docI in installations)
                                    {
                                        if (docI != null && docI.LinkDocInst != null)
                                        {
                                            try
                                            {
                                                var tfTop = docI.LinkDocInst.GetTransform().OfPoint(topPoint);
                                                var tfBottom = docI.LinkDocInst.GetTransform().OfPoint(bottomPoint);
                                                var lineTF = LineUtils.NewLineBound(tfTop, tfBottom);
                                                var interPoints = IntersectionUtils.FindIntersectionsMethod(lineTF, item);
                                                if (interPoints != null && interPoints.Count > 0)
                                                {
                                                    intersectionFound = true;
                                                }
                                            }
                                            catch { }
                                        }
                                    }
                                }
                                else
                                {
                                    try
                                    {
                                        var interPoints = IntersectionUtils.FindIntersectionsMethod(mLine, item);
                                        if (interPoints != null && interPoints.Count > 0)
                                        {
                                            intersectionFound = true;
                                        }
                                    }
                                    catch { }
                                }

                                if (intersectionFound)
                                {
                                    elementList.Add(item);
                                }
                            }
                        }
                    }
                }
            }
            // Same choice rule as LookUpForLowerFloors: the smallest view-level-minus-candidate
            // value wins, and a near-zero value replaces the current choice.
            if (elementList != null && elementList.Count > 0)
            {
                double val = double.MaxValue;
                foreach (Element item in elementList)
                {
                    if (item != null)
                    {
                        Level inscw = LevelUtils.GetLevel(item);
                        if (inscw != null)
                        {
                            inscw = LevelUtils.GetLevelByElevationOrNearest(inscw.Elevation, true, uiApp.ActiveUIDocument.Document);
                            if (inscw != null)
                            {
                                double plane_h = 0;
                                if (uiApp.ActiveUIDocument.ActiveView.GenLevel != null)
                                {
                                    plane_h = uiApp.ActiveUIDocument.ActiveView.GenLevel.Elevation - inscw.Elevation;
                                }
                                if (plane_h < val || (plane_h > -0.0001 && plane_h < 0.0001))
                                {
                                    val = plane_h;
                                    checkLevel = inscw;
                                    lowerElement = item;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Places a duplicate Room/Space instance based on <paramref name="roomSpace"/>, or matches its parameters to a Room/Space already found at <paramref name="placePoint"/>.
        /// </summary>
        public static bool PlaceRoomSpaceCopy(XYZ placePoint, Element roomSpace, Document document, 
            UIApplication uiApp, List<Document> allDocuments, bool useUpperLimitIfFound = false)
        {
            // Any exception, including one from placement, returns false.
            try
            {
                Room room = null;
                Space space = null;
                // The lookup uses a point 0.5 internal units above placePoint; the placement below
                // still uses placePoint itself.
                XYZ zCorrectedPoint = new XYZ(placePoint.X, placePoint.Y, placePoint.Z + 0.5);
                // One phase serves both the search and the insertion.
                Phase phase = GetPhaseForSearchBySpatialElement(roomSpace, uiApp);
                // Documents are searched in list order, and the search stops at the first room or
                // space that has a level. Otherwise each document overwrites the result, so the
                // value kept comes from the last document and may be null or lack a level.
                foreach (var docItem in allDocuments)
                {
                    // Tells the lookup whether docItem is a link of the active document.
                    bool linkDocument = DocumentUtils.IsDocumentLinked(docItem, uiApp.ActiveUIDocument.Document);
                    if (roomSpace is Room)
                    {
                        room = SpatialElementUtils.GetRoomAtPointWithPhasePriority(zCorrectedPoint, docItem, phase, linkDocument);
                        if (room != null && LevelUtils.Level(room) != null)
                        {
                            break;
                        }
                    }
                    else
                    {
                        space = SpatialElementUtils.GetSpaceAtPointWithPhasePriority(zCorrectedPoint, docItem, phase, linkDocument);
                        if (space != null && LevelUtils.Level(space) != null)
                        {
                            break;
                        }
                    }
                }

                // An existing room or space at the point is not duplicated; instead the user is
                // asked whether to copy properties onto it, and Cancel returns false.
                if (room != null || space != null)
                {
                    // These are localization keys; the found element's name fills the message
                    // placeholder.
                    string message = "messageRoomAtPointFoundDoYouWantToMatchProperties";
                    if (roomSpace is Space)
                    {
                        message = "messageSpaceAtPointFoundDoYouWantToMatchProperties";
                    }
                    string nm = string.Empty;
                    if (room != null)
                    {
                        nm = room.Name;
                    }
                    else
                    {
                        nm = space.Name;
                    }
                    if (MessageBox.Show(string.Format(Localization.GetString(message), nm),
                        ConfigAppDomain.GetComponentName(), MessageBoxButtons.OKCancel, MessageBoxIcon.Information) != DialogResult.OK)
                    {
                        return false;
                    }
                    else
                    {
                        // Matching failures are swallowed, and the method still returns true.
                        if (roomSpace is Room)
                        {
                            try 
                            {
                                SpatialElementUtils.MatchSpaceRoomParameters(roomSpace as Room, room, false, false, true);
                            }
                            catch { }
                        }
                        else
                        {
                            try 
                            {
                                SpatialElementUtils.MatchSpaceRoomParameters(roomSpace as Space, space, false, false, true);
                            }
                            catch { }
                        }
                    }
                }
                else
                {
                    // When nothing exists at the point, a new element is inserted at placePoint in
                    // the chosen phase and then receives roomSpace's parameters.
                    if (roomSpace is Room)
                    {
                        Room generatedRoom = null;
                        bool linkedRoomDocument = false;
                        SpatialElementPlacementManager.InsertRoom(uiApp, placePoint,
                            ref generatedRoom, ref linkedRoomDocument, true, phase);
                        SpatialElementUtils.MatchSpaceRoomParameters(roomSpace as Room, generatedRoom, false, false);
                    }
                    else
                    {
                        Space generatedSpace = null;
                        bool linkedSpaceDocument = false;
                        Room generatedRoomInSpace = null;
                        // Inserting a space may also create a room, reported through
                        // generatedRoomInSpace; when it does, that room gets its name, number and
                        // comments from the new space through Forms.CommonFunctions.
                        SpatialElementPlacementManager.InsertSpace(uiApp, placePoint, 
                            ref generatedSpace, ref linkedSpaceDocument, ref generatedRoomInSpace, true, false, phase);
                        SpatialElementUtils.MatchSpaceRoomParameters(roomSpace as Space, generatedSpace, false, false);
                        if (generatedRoomInSpace != null)
                        {
                            Forms.CommonFunctions.AssignRoomNameNumberComments(generatedRoomInSpace, generatedSpace, document.DisplayUnitSystem);
                        }
                    }
                }
                return true;
            }
            catch { return false; }
        }

        /// <summary>
        /// Returns the phase to search in. A host element gives its own phase. A linked element
        /// gives the host phase with the same name, or the active view's phase when no such phase
        /// exists or the linked element has none.
        /// </summary>
        public static Phase GetPhaseForSearchBySpatialElement(Element roomSpace, UIApplication uiApp)
        {
            Phase docPhase = PhaseUtils.GetPhase(uiApp.ActiveUIDocument.Document.ActiveView);
            bool isLinkedElement = DocumentUtils.IsElementLinked(roomSpace, uiApp.ActiveUIDocument.Document);
            if (isLinkedElement)
            {
                Phase roomSpacePhase = PhaseUtils.GetPhase(roomSpace);
                if (roomSpacePhase != null)
                {
                    Phase documentPhaseWithSameName = PhaseUtils.GetPhaseByNameFromDoc(roomSpacePhase.Name, uiApp.ActiveUIDocument.Document);
                    if (documentPhaseWithSameName != null)
                    {
                        docPhase = documentPhaseWithSameName;
                    }
                }
            }
            else
            {
                docPhase = PhaseUtils.GetPhase(roomSpace);
            }
            return docPhase;
        }

        /// <summary>
        /// If host element-Level has changed, method finds out the new location and returns the updated host element-Level.
        /// </summary>
        private static bool CheckPlacingPointLevel(UIApplication uiApp, double defaultH, Element placedRoomSpace, XYZ pickedPoint, ref Level insertionLevel, ref Element lowerElement)
        {
            // Without a bounding box the method returns false and leaves insertionLevel unchanged.
            BoundingBoxXYZ bBox = placedRoomSpace.get_BoundingBox(null);
            if (bBox != null)
            {
                XYZ midP = 0.5 * (bBox.Min + bBox.Max);
                // half is half the default height and sets how far the downward and upward probes
                // reach from the picked point.
                double half = defaultH / 2;
                var allDocs = DocumentUtils.GetAllDocuments(uiApp.ActiveUIDocument.Document);
                XYZ MinPa = new XYZ(midP.X - 1, midP.Y - 1, bBox.Min.Z - half);
                XYZ MaxPa = new XYZ(midP.X + 1, midP.Y + 1, bBox.Max.Z);
                BoundingBoxIntersectsFilter bounding = new BoundingBoxIntersectsFilter(new Outline(MinPa, MaxPa));

                Level checkLevel = null;
                // Looks down first. The upward search runs only when the downward one found
                // neither a level nor an element; a lowerElement that was already non-null on
                // entry also skips it.
                LookDownForLowerFloors(pickedPoint, bBox, allDocs, midP, half, ref checkLevel, uiApp, ref lowerElement);
                if (checkLevel == null && lowerElement == null)
                {
                    LookUpForLowerFloors(pickedPoint, bBox, allDocs, midP, half, ref checkLevel, uiApp, ref lowerElement);
                }

                // Last resort when no slab gave a level: elements of category id -2000023 inside
                // the bounding box vote with their snapped levels.
                if (checkLevel == null)
                {
                    foreach (var docitem in allDocs)
                    {
                        // Each document is filtered by the element's own bounding box, and its
                        // vote counts start fresh.
                        bounding = new BoundingBoxIntersectsFilter(new Outline(bBox.Min, bBox.Max));
                        var collectibleElements = new FilteredElementCollector(docitem).WherePasses(
                             bounding).WhereElementIsNotElementType().WhereElementIsViewIndependent().ToElements();
                        var allWalls = new List<Element>();
                        foreach (var item in collectibleElements)
                        { 
                            if (item != null && item.Category != null && item.Category.Id.IntOrLong() == -2000023)
                            {
                                allWalls.Add(item);
                            }
                        }
                        if (allWalls != null && allWalls.Count > 0)
                        {
                            var dic = new Dictionary<Int64, Level>();
                            var dic_t = new Dictionary<Int64, int>();
                            for (int i = 0; i < allWalls.Count; i++)
                            {
                                if (allWalls[i] != null)
                                {
                                    Level check_level = LevelUtils.GetLevel(allWalls[i]);
                                    if (check_level != null && check_level.Id != null)
                                    {
                                        check_level = LevelUtils.GetLevelByElevationOrNearest(check_level.Elevation, true, uiApp.ActiveUIDocument.Document);
                                        if (check_level != null)
                                        {
                                            if (!dic.ContainsKey(check_level.Id.IntOrLong()))
                                            {
                                                dic.Add(check_level.Id.IntOrLong(), check_level);
                                                dic_t.Add(check_level.Id.IntOrLong(), 1);
                                            }
                                            else
                                            {
                                                dic_t[check_level.Id.IntOrLong()] += 1;
                                            }
                                        }
                                    }
                                }
                            }
                            // The level with the most votes wins. On a tie the first level to
                            // reach the count stays, since only a strictly greater count replaces
                            // it; for example, votes L1:3, L2:3, L3:1 choose L1 if it comes first.
                            // A later document with any matching elements overwrites an earlier
                            // document's choice.
                            int ss = 0;
                            foreach (var item in dic_t)
                            {
                                if (item.Value > ss)
                                {
                                    ss = item.Value;
                                    checkLevel = dic[item.Key];
                                }
                            }
                        }
                    }
                }
                if (checkLevel == null)
                {
                    return false;
                }
                else
                {
                    // insertionLevel is updated whenever a level was found; the return value says
                    // only whether that level differs from the element's current level id.
                    insertionLevel = checkLevel;
                    try
                    {
                        if (placedRoomSpace.LevelId.IntOrLong() != insertionLevel.Id.IntOrLong())
                        {
                            return true;
                        }
                        return false;
                    }
                    catch { return false; }
                }
            }
            return false;
        }

        /// <summary>
        /// Gets initial file and initial directory values for room/space type data division. 
        /// </summary>
        /// <param name="RoomSpace">Spatial element type name (Castomized for Room and Space instances).</param>
        /// <param name="initialDirectory">Initial directory path, we have gotten from configuration file.</param>
        /// <param name="initialFile">Initial file path, we have gotten from configuration file.</param>
        /// <param name="defaultNotFound">If the default types file isn't found, it will be True.</param>
        public static bool GetInitialFile(string RoomSpace, ref string initialDirectory, ref string initialFile, ref bool defaultNotFound)
        {
            // Works like GetInitialDirectoryAndFile, but with a fixed "Metric" library folder and
            // fixed default file names for Room or Space types.
            string lib = "Metric";
            var dataInformation = new DataLoadConfigurationFields();

            try
            {
                dataInformation = (DataLoadConfigurationFields)ApplicationData.DeserializeXml(dataInformation.GetType(), "DataLoadConfiguration.xml");
            }
            catch
            {
                dataInformation = null;
            }
            if (dataInformation == null)
            {
                initialDirectory = System.IO.Path.Combine(LibraryUtilities.GetInstalledLibraryLocation(CurrentComponent.InstalledComponent?.LibraryLocation), lib);
            }
            else
            {
                try
                {
                    if (!string.IsNullOrEmpty(dataInformation.Path) && Directory.Exists(dataInformation.Path))
                    {
                        initialDirectory = dataInformation.Path;
                    }
                    else
                    {
                        initialDirectory = System.IO.Path.Combine(LibraryUtilities.GetInstalledLibraryLocation(CurrentComponent.InstalledComponent?.LibraryLocation), lib);
                    }
                }
                catch
                {
                    initialDirectory = System.IO.Path.Combine(LibraryUtilities.GetInstalledLibraryLocation(CurrentComponent.InstalledComponent?.LibraryLocation), lib);
                }
            }

            string rgn = RegionUtils.GetRegionName("");
            string initFileDefault = string.Empty;
            string typesDefault = string.Empty;
            // Only "space" in any casing selects the space file names; any other text takes the
            // room names.
            if (RoomSpace.ToLower().Equals("space"))
            {
                initFileDefault = rgn.ToUpper() + "." + "Space_Types.PN_14.pg_mechanical_loads.OST_MEPSpaces.txt";
                typesDefault = rgn.ToUpper() + "." + "Space_Types";
            }
            else
            {
                initFileDefault = rgn.ToUpper() + "." + "Room_Types.PN_3.pg_identity_data.OST_Rooms.txt";
                typesDefault = rgn.ToUpper() + "." + "Room_Types";
            }
            // As in GetInitialDirectoryAndFile, a nonexistent directory makes this call throw, and
            // nothing here catches it.
            string[] fileNames_df = Directory.GetFiles(initialDirectory, "*.txt", SearchOption.TopDirectoryOnly);
            foreach (var fileName in fileNames_df)
            {
                try
                {
                    var name = fileName.Split('\\').Last();
                    if (name.ToLower().Contains(typesDefault.ToLower()) && name.ToLower().StartsWith(typesDefault.ToLower()))
                    {
                        initFileDefault = name;
                        break;
                    }
                }
                catch { }
            }
            initialFile = System.IO.Path.Combine(initialDirectory, initFileDefault);

            // When the region file is missing, the user must confirm before the method falls back
            // to ISO names in the installed Metric folder; Cancel returns false.
            if (!File.Exists(initialFile))
            {
                if (MessageBox.Show(string.Format(Localization.GetString("messageInitialFileWasNotFoundDefaultFileWillBeUsed"), "Space Types", initialDirectory, rgn), ConfigAppDomain.GetComponentName(), MessageBoxButtons.OKCancel, MessageBoxIcon.Information) != DialogResult.OK)
                {
                    return false;
                }
                else
                {
                    initialDirectory = System.IO.Path.Combine(LibraryUtilities.GetInstalledLibraryLocation(CurrentComponent.InstalledComponent?.LibraryLocation), lib);

                    if (RoomSpace.ToLower().Equals("space"))
                    {
                        initFileDefault = "ISO" + "." + "Space_Types.PN_14.pg_mechanical_loads.OST_MEPSpaces.txt";
                        typesDefault = "ISO" + "." + "Space_Types";
                    }
                    else
                    {
                        initFileDefault = "ISO" + "." + "Room_Types.PN_3.pg_identity_data.OST_Rooms.txt";
                        typesDefault = "ISO" + "." + "Room_Types";
                    }

                    foreach (var fileName in Directory.GetFiles(initialDirectory, "*.txt", SearchOption.TopDirectoryOnly))
                    {
                        try
                        {
                            var name = fileName.Split('\\').Last();
                            if (name.ToLower().Contains(typesDefault.ToLower()) && name.ToLower().StartsWith(typesDefault.ToLower()))
                            {
                                initFileDefault = name;
                                break;
                            }
                        }
                        catch { }
                    }
                    initialFile = System.IO.Path.Combine(initialDirectory, initFileDefault);
                    // A missing fallback file is reported and flagged through defaultNotFound, yet
                    // the method still returns true, so callers must check that flag.
                    if (!File.Exists(initialFile))
                    {
                        MessageBox.Show(string.Format(Localization.GetString("messageDefaultFileNotFound"), initialFile), ConfigAppDomain.GetComponentName(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        defaultNotFound = true;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Same result as DeserializeConfigurationFile but without its outer catch: a failed read
        /// gives the 4000 mm default object, while an exception from building that default reaches
        /// the caller.
        /// </summary>
        public static RoomSpaceConfigurationMembers GetSavedSettings(string configurationFile)
        {
            RoomSpaceConfigurationMembers configurationFileMembers = new RoomSpaceConfigurationMembers();
            try
            {
                configurationFileMembers = (RoomSpaceConfigurationMembers)ApplicationData.DeserializeXml(
                   configurationFileMembers.GetType(), configurationFile);
            }
            catch
            {
                configurationFileMembers = null;
            }
            if (configurationFileMembers == null)
            {
                double hDefault = 4000.0.DUT_MILLIMETERS_ToApi();
                return new RoomSpaceConfigurationMembers(0, 0, hDefault);
            }
            else
            {
                return configurationFileMembers;
            }
        }

        #endregion
    }
}
