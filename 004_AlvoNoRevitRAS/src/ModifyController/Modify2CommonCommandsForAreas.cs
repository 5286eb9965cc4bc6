/*
 * Adapts a shared element-browser controller to rooms and MEP spaces. It seeds the default filter
 * fields and grid columns from whether the grouping file name contains "Room" or "Space". It adds
 * two context-menu commands. One divides multi-level spaces inside a sub-transaction, keeping the
 * result only after the user confirms. The other copies parameters onto the selected rooms or
 * spaces, either through a parameter form or by picking one source row in a nested browser. The
 * menu items are built in InitalizeMenuCommands, and cmGrid_Opening enables or disables them from
 * the current grid selection each time the menu opens.
 */
using Ac;
using Ac.Mui;
using AlvoNo.ElementExtentions;
using AlvoNo.ElementUtils;
using AlvoNo.Revit.Extentions;
using AlvoNo.Revit.Extentions.Common;
using AlvoNo.Revit.Extentions.Common.Controls;
using AlvoNo.Revit.Extentions.Common.Controls.DataReader;
using AlvoNo.Revit.Extentions.Common.Controls.DataSerializations;
using ElementFilter = AlvoNo.Revit.Extentions.Common.Controls.DataSerializations.ElementFilter;
using AlvoNo.Revit.Extentions.Common.Controls.Modify2.Controllers;
using AlvoNo.Revit.Extentions.Utilities;
using AlvoNo.Revit.RAS.Forms;
using AlvoNo.Revit.RAS.Functions;
using AlvoNo.Revit.RAS.GlobalParameters;
using AlvoNo.Utilities;
using AlvoNo.Utilities.AppDomainUtils;
using AlvoNo.Utilities.Extensions;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Mechanical;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace AlvoNo.Revit.RAS.ModifyController
{
    /// <summary>
    /// Controller for grids listing rooms or spaces. The base class supplies groupingFileName,
    /// selectedParametersFileName, _elementBrowser and the grid context menu that this class
    /// extends.
    /// </summary>
    public class Modify2CommonCommandsForAreas : Modify2CommonCommandsCntroller
    {
        /// <summary>
        /// Created in InitalizeMenuCommands on every call, but only added to the menu when the
        /// current region is supported; cmGrid_Opening sets its Enabled state either way.
        /// </summary>
        ToolStripMenuItem menuItemUpdateRoomSpace;
        /// <summary>
        /// Always created and inserted into the menu by InitalizeMenuCommands.
        /// </summary>
        ToolStripMenuItem menuItemSplitSpaceBySelectedLevel;
        /// <summary>
        /// Passed on to GeneralParameterCreatorForm when the update command uses the parameter
        /// form; stays empty when the parameterless constructor is used.
        /// </summary>
        string _initialDirectory = string.Empty;
        /// <summary>
        /// Used by the nested picker in menuItemUpdateRoomSpace_Click, which passes an empty string
        /// here.
        /// </summary>
        public Modify2CommonCommandsForAreas(string initialDirectory)
        {
            _initialDirectory = initialDirectory;
        }
        public Modify2CommonCommandsForAreas()
        {
            
        }
        /// <summary>
        /// The saved selected filter is read before base.GetFilter runs, so the defaults below are
        /// applied only on first use or when the saved filter has no fields. A user's non-empty
        /// saved choice is left untouched.
        /// </summary>
        public override void GetFilter(out ElementFilter filter, out ElementFilterSelected filterSelected)
        {
            bool needToUpdateSelectedFilter = false;
            // A throwaway filter with empty field and group lists is built only so the stored
            // selection for groupingFileName can be deserialized.
            ElementFilterSelected initilSelectedFilter = new ElementFilter() { Fields = new List<Field>(), Groups = new List<AlvoNo.Revit.Extentions.Common.Controls.DataSerializations.Group>(), SerializationName = groupingFileName }.DeserializeSelected();
            if (initilSelectedFilter == null)
            {
                needToUpdateSelectedFilter = true;
            }
            else if (initilSelectedFilter.Fields.Count == 0)
            {
                needToUpdateSelectedFilter = true;
            }
            // After this call, filter and filterSelected hold whatever the base class built, and
            // the block below edits filterSelected in place.
            base.GetFilter(out filter, out filterSelected);

            if (needToUpdateSelectedFilter)
            {
                // "Level" is removed first so that the room and space cases end up without it, and
                // only the fallback case adds it back.
                if (filterSelected.Fields.Contains("Level"))
                {
                    filterSelected.Fields.Remove("Level");
                }

                // Example: with a grouping file name containing "Space", the fields become the
                // base fields minus "Level" plus "Space Name", and "Mechanical" is added to the
                // groups. Since "Space" is tested first, a name containing both words takes this
                // branch.
                if (groupingFileName.Contains("Space"))
                {
                    if (!filterSelected.Fields.Contains("Space Name"))
                    {
                        filterSelected.Fields.Add("Space Name");
                    }
                    if (!filterSelected.Groups.Contains("Mechanical"))
                    {
                        filterSelected.Groups.Add("Mechanical");
                    }
                }
                else if (groupingFileName.Contains("Room"))
                {
                    if (!filterSelected.Fields.Contains("Room Name"))
                    {
                        filterSelected.Fields.Add("Room Name");
                    }
                    if (!filterSelected.Groups.Contains("Architectural"))
                    {
                        filterSelected.Groups.Add("Architectural");
                    }
                }
                else
                {
                    if (!filterSelected.Fields.Contains("Level"))
                    {
                        filterSelected.Fields.Add("Level");
                    }
                    if (!filterSelected.Groups.Contains("Common"))
                    {
                        filterSelected.Groups.Add("Common");
                    }
                }
                // Persists the adjusted defaults so the next call finds a non-empty saved filter
                // and skips this block.
                filter.SerializeSelected(filterSelected);
            }

        }
        /// <summary>
        /// Replaces the base default columns only for room or space groupings. Any other or empty
        /// grouping name keeps the base defaults.
        /// </summary>
        public override void DefaultColumnsInitialization()
        {
            // The whole condition is equivalent to "the name is null or empty, or it contains
            // neither Room nor Space".
            if (string.IsNullOrEmpty(groupingFileName) || (!string.IsNullOrEmpty(groupingFileName) && (!groupingFileName.Contains("Room") && !groupingFileName.Contains("Space"))))
            {
                base.DefaultColumnsInitialization();
                return;
            }
            // "Room" is tested before "Space" here, whereas GetFilter tests "Space" first. A name
            // containing both words therefore gets room columns but space filter defaults.
            if (groupingFileName.Contains("Room"))
            {
                // Any exception while building labels or writing the file falls back to the base
                // defaults. FormDefaultParameters may already be set if the failure happened
                // during serialization.
                try
                {
                    List<ParameterInfo> parameterInfoList = new List<ParameterInfo>();
                    ParameterInfo number = new ParameterInfo(LabelUtils.GetLabelFor(BuiltInParameter.ROOM_NUMBER), StorageType.String) { ParameterId = (long)BuiltInParameter.ROOM_NUMBER };
                    // These three columns and the one below are built from raw numeric ids cast to
                    // BuiltInParameter. Each ParameterId holds the same number the label is looked
                    // up with.
                    ParameterInfo systemType = new ParameterInfo(LabelUtils.GetLabelFor((BuiltInParameter)(-1006907)), StorageType.String) { ParameterId = -1006907L };
                    ParameterInfo requiredAirSupply = new ParameterInfo(LabelUtils.GetLabelFor((BuiltInParameter)(-1006905)), StorageType.String) { ParameterId = -1006905L };
                    ParameterInfo requiredExhaustAir = new ParameterInfo(LabelUtils.GetLabelFor((BuiltInParameter)(-1006903)), StorageType.String) { ParameterId = -1006903L };
                    ParameterInfo requiredAirRecirculation = new ParameterInfo(LabelUtils.GetLabelFor((BuiltInParameter)(-1006904)), StorageType.String) { ParameterId = -1006904L };
                    ParameterInfo area = new ParameterInfo(LabelUtils.GetLabelFor(BuiltInParameter.ROOM_AREA), StorageType.Double) { ParameterId = (long)BuiltInParameter.ROOM_AREA };
                    parameterInfoList.Add(number);
                    parameterInfoList.Add(systemType);
                    parameterInfoList.Add(requiredAirSupply);
                    parameterInfoList.Add(requiredExhaustAir);
                    parameterInfoList.Add(requiredAirRecirculation);
                    parameterInfoList.Add(area);
                    // The in-memory defaults and the file written next hold the same list. Rooms
                    // get six columns in this fixed order: number, the four id-based columns, and
                    // area.
                    FormDefaultParameters = parameterInfoList;
                    ApplicationData.SerializeXml(parameterInfoList, selectedParametersFileName);
                }
                catch
                {
                    base.DefaultColumnsInitialization();
                }
            }
            else if (groupingFileName.Contains("Space"))
            {
                // Spaces get only the number and area columns, using the same built-in room
                // parameters as rooms.
                try
                {
                    List<ParameterInfo> parameterInfoList = new List<ParameterInfo>();
                    ParameterInfo number = new ParameterInfo(LabelUtils.GetLabelFor(BuiltInParameter.ROOM_NUMBER), StorageType.String) { ParameterId = (long)BuiltInParameter.ROOM_NUMBER };
                    ParameterInfo area = new ParameterInfo(LabelUtils.GetLabelFor(BuiltInParameter.ROOM_AREA), StorageType.Double) { ParameterId = (long)BuiltInParameter.ROOM_AREA };
                    parameterInfoList.Add(number);
                    parameterInfoList.Add(area);
                    FormDefaultParameters = parameterInfoList;
                    ApplicationData.SerializeXml(parameterInfoList, selectedParametersFileName);
                }
                catch
                {
                    base.DefaultColumnsInitialization();
                }
            }
        }

        /// <summary>
        /// Runs each time the grid context menu opens. It first lets the base class set its items,
        /// then hides three room-data items that this controller does not offer.
        /// </summary>
        public override void cmGrid_Opening(object sender, EventArgs e)
        {
            base.cmGrid_Opening(sender, e);
            menuItemShowRoomData.Visible = false;
            menuItemCalculateElevations.Visible = false;
            menuItemCalculateCoordinates.Visible = false;

            // Starts with update off and split on. The checks below can only turn split off, and
            // the final step decides update.
            menuItemUpdateRoomSpace.Enabled = false;
            menuItemSplitSpaceBySelectedLevel.Enabled = true;
            var selectedElementInfoCSList = _elementBrowser.GetSelectedElementInfoCSList();
            if (selectedElementInfoCSList != null && selectedElementInfoCSList.Count > 0)
            {
                for (int i = 0; i < selectedElementInfoCSList.Count; i++)
                {
                    // Disables update as soon as one selected element has a category other than
                    // Rooms or MEPSpaces. Elements with no category are skipped by the null
                    // checks, not counted against the selection.
                    if (selectedElementInfoCSList[i] != null && selectedElementInfoCSList[i].Element != null && selectedElementInfoCSList[i].Element.Category != null && selectedElementInfoCSList[i].Element.Category.Id != null && 
                        selectedElementInfoCSList[i].Element.Category.Id.IntOrLong() != (long)BuiltInCategory.OST_MEPSpaces && selectedElementInfoCSList[i].Element.Category.Id.IntOrLong() != (long)BuiltInCategory.OST_Rooms)
                    {
                        if (menuItemUpdateRoomSpace != null)
                        {
                            menuItemUpdateRoomSpace.Enabled = false;
                        }
                        break;
                    }
                }
                // Split stays enabled only when every categorised selected element is an MEP
                // space. For example, one room among three spaces turns it off.
                for (int i = 0; i < selectedElementInfoCSList.Count; i++)
                {
                    if (selectedElementInfoCSList[i] != null && selectedElementInfoCSList[i].Element != null && selectedElementInfoCSList[i].Element.Category != null && selectedElementInfoCSList[i].Element.Category.Id != null && selectedElementInfoCSList[i].Element.Category.Id.IntOrLong() != (long)BuiltInCategory.OST_MEPSpaces)
                    {
                        if (menuItemSplitSpaceBySelectedLevel != null)
                        {
                            menuItemSplitSpaceBySelectedLevel.Enabled = false;
                        }
                        break;
                    }
                }
            }
            // A single read-only cell in the grid selection also disables split.
            if (_elementBrowser.bidBrowser.DataGridView.SelectedCells.Count > 0)
            {
                foreach (var selectedCell in _elementBrowser.bidBrowser.DataGridView.SelectedCells)
                {
                    if (((DataGridViewCell)selectedCell).ReadOnly)
                    {
                        if (menuItemSplitSpaceBySelectedLevel != null)
                        {
                            menuItemSplitSpaceBySelectedLevel.Enabled = false;
                        }
                        break;
                    }
                }
            }
            try
            {
                // Update is enabled whenever at least one whole row is selected, and this
                // assignment comes after the category check above. Any exception here leaves
                // update as already set.
                if (_elementBrowser.bidBrowser.DataGridView.SelectedRows.Count > 0)
                {
                    if (menuItemUpdateRoomSpace != null)
                    {
                        menuItemUpdateRoomSpace.Enabled = true;
                    }
                }
            }
            catch { }
        }
        /// <summary>
        /// Must run after the base menu is built, because both insert positions are counted back
        /// from the first separator in GridContextMenu.
        /// </summary>
        public override void InitalizeMenuCommands()
        {
            base.InitalizeMenuCommands();

            int firstMenuSeparatorIndex = GuiControlUtils.GetFirstMenuSeparatorIndex(this.GridContextMenu.Items);
            menuItemUpdateRoomSpace = new ToolStripMenuItem();
            // Without a supported region the update item is created but never configured or
            // inserted. Its click handler is then not attached.
            if(GlobalParameters.GlobalParameters.CheckIfCurrentRegionIsSupported())
            {
                menuItemUpdateRoomSpace.Name = "menuItemUpdateRoomSpace";
                menuItemUpdateRoomSpace.Size = new System.Drawing.Size(203, 22);
                menuItemUpdateRoomSpace.Text = Localization.GetString("menuItemUpdateRoomSpace");
                menuItemUpdateRoomSpace.Click += new EventHandler(menuItemUpdateRoomSpace_Click);
                // Insert throws if the index is negative, so the first separator must be at index
                // 3 or later for this call.
                this.GridContextMenu.Items.Insert(firstMenuSeparatorIndex - 3, menuItemUpdateRoomSpace);

            }

            menuItemSplitSpaceBySelectedLevel = new ToolStripMenuItem();
            menuItemSplitSpaceBySelectedLevel.Name = "menuItemSplitSpaceBySelectedLevel";
            menuItemSplitSpaceBySelectedLevel.Size = new System.Drawing.Size(203, 22);
            menuItemSplitSpaceBySelectedLevel.Text = Localization.GetString("menuItemSplitSpaceBySelectedLevel");
            menuItemSplitSpaceBySelectedLevel.Click += new EventHandler(menuItemSplitSpaceBySelectedLevel_Click);
            // This index is taken from the list after the update item may have been inserted. The
            // split item's final slot among the original items therefore depends on whether that
            // insertion happened.
            this.GridContextMenu.Items.Insert(firstMenuSeparatorIndex - 1, menuItemSplitSpaceBySelectedLevel);
        }

        /// <summary>
        /// Divides the selected spaces that span more than one level. It works inside a
        /// sub-transaction so the change can be discarded if the division reports a rollback, the
        /// user cancels, or an exception occurs.
        /// </summary>
        private void menuItemSplitSpaceBySelectedLevel_Click(object sender, EventArgs e)
        {
            try
            {
                var selectedElementInfoCSList = _elementBrowser.GetSelectedElementInfoCSList();
                if (selectedElementInfoCSList != null && selectedElementInfoCSList.Count > 0)
                {
                    var listSelectedSpaces = new List<Space>();
                    foreach (var elementInfo in selectedElementInfoCSList)
                    {
                        // Non-space rows are ignored, so a mixed selection still works on its
                        // spaces.
                        if(elementInfo != null && elementInfo.Element != null && elementInfo.Element is Space) { listSelectedSpaces.Add(elementInfo.Element as Space); }
                    }
                    if(listSelectedSpaces != null && listSelectedSpaces.Count > 0)
                    {
                        for(int i = 0; i < listSelectedSpaces.Count; i++)
                        {
                            // Drops spaces with no upper limit, or whose upper limit is their own
                            // level, since only spaces reaching another level are divided. After
                            // each removal i is set to -1, so the loop increment restarts the scan
                            // at 0. Example: for [A, B, C] where B has no upper limit, B is
                            // removed at i = 1, then A and C are checked again from the start.
                            if(listSelectedSpaces[i].UpperLimit == null || (listSelectedSpaces[i].UpperLimit != null && listSelectedSpaces[i].UpperLimit.Id.IntOrLong() == listSelectedSpaces[i].LevelId.IntOrLong()))
                            {
                                listSelectedSpaces.RemoveAt(i);
                                i = -1;
                            }
                        }
                        if(listSelectedSpaces != null && listSelectedSpaces.Count > 0)
                        {
                            // A Revit SubTransaction can only be started while a Transaction is
                            // already open on the document. This handler therefore depends on an
                            // enclosing transaction being active when the menu is used.
                            var subTransaction = new SubTransaction(_elementBrowser.uiApp.ActiveUIDocument.Document);
                            subTransaction.Start();
                            try
                            {
                                int totalSpaceCount = 0;
                                bool rollbackDone = false;
                                // Reports through its ref arguments how many spaces resulted and
                                // whether it already decided to roll back. Both values drive the
                                // branches below.
                                AlvoNo.Revit.RAS.Functions.CommonFunctions.SpaceDivisionInvokation(_elementBrowser.uiApp.ActiveUIDocument.Document, listSelectedSpaces, ref totalSpaceCount, ref rollbackDone);
                                // The status check avoids rolling back a sub-transaction that is
                                // no longer in the Started state.
                                if (rollbackDone && subTransaction != null && (subTransaction.GetStatus() == TransactionStatus.Started))
                                {
                                    subTransaction.RollBack();
                                }
                                if (!rollbackDone)
                                {
                                    // The confirmation shows totalSpaceCount and the number of
                                    // spaces that were divided. Only OK commits; Cancel rolls
                                    // back. When rollbackDone is true, no prompt is shown at all.
                                    if(System.Windows.Forms.MessageBox.Show(string.Format(Localization.GetString("messageConfirDivisionOfSpace"), totalSpaceCount.ToString(), listSelectedSpaces.Count.ToString()), ConfigAppDomain.GetComponentName(), MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.OK)
                                    {
                                        if (subTransaction != null && (subTransaction.GetStatus() == TransactionStatus.Started))
                                        {
                                            subTransaction.Commit();
                                        }
                                        try
                                        {
                                            // Regeneration and view refresh failures are ignored,
                                            // so the grid refresh still runs after a commit.
                                            _elementBrowser.uiApp.ActiveUIDocument.Document.Regenerate();
                                            _elementBrowser.uiApp.ActiveUIDocument.RefreshActiveView();
                                        }
                                        catch { }
                                        _elementBrowser.RefreshAllData(true);
                                    }
                                    else
                                    {
                                        if (subTransaction != null && (subTransaction.GetStatus() == TransactionStatus.Started))
                                        {
                                            subTransaction.RollBack();
                                        }
                                    }
                                }
                            }
                            catch
                            {
                                // Any exception from the division or the prompt undoes the
                                // sub-transaction if it is still open. The outer catch then
                                // discards the exception.
                                if(subTransaction != null && (subTransaction.GetStatus() == TransactionStatus.Started))
                                {
                                    subTransaction.RollBack();
                                }
                            }
                        }
                    }
                }
            }
            catch {}

        }


        /// <summary>
        /// Creates MEP spaces for the selected rooms. It uses either the region-specific placement
        /// form or, as a fallback, one space per room placed directly from the project.
        /// </summary>
        private void menuItemInsertSpaceBySelectedRooms_Click(object sender, EventArgs e)
        {
            var selectedElementInfoCSList = _elementBrowser.GetSelectedElementInfoCSList();
            if (selectedElementInfoCSList != null && selectedElementInfoCSList.Count > 0)
            {
                var listSelectedRooms = new List<Element>();
                foreach (var elementInfo in selectedElementInfoCSList)
                {
                    if (elementInfo != null && elementInfo.Element != null && elementInfo.Element is Room) { listSelectedRooms.Add(elementInfo.Element); }
                }
                // Returns silently when no rooms are selected.
                if (listSelectedRooms.Count == 0) { return; }
                var listAllRoomsWhichLevelIsInProject = new List<Element>();
                for (int i = 0; i < listSelectedRooms.Count; i++)
                {
                    try
                    {
                        var roomLevel = listSelectedRooms[i].Level();
                        if (roomLevel != null)
                        {
                            try
                            {
                                // A room is kept only when a project level can be resolved from
                                // its own level's elevation. Exceptions from either lookup simply
                                // drop that room.
                                if(LevelUtils.GetLevelByElevationOrNearest(roomLevel.Elevation, false, _elementBrowser.uiApp.ActiveUIDocument.Document, null, false, false) != null)
                                {
                                    listAllRoomsWhichLevelIsInProject.Add(listSelectedRooms[i]);
                                }
                            }
                            catch { }
                        }
                    }
                    catch { }
                }
                // When at least one room qualifies, the list is narrowed to those rooms. When none
                // qualify, the user is told and nothing is placed.
                if(listAllRoomsWhichLevelIsInProject != null && listAllRoomsWhichLevelIsInProject.Count > 0)
                {
                    listSelectedRooms.Clear();
                    listSelectedRooms = listAllRoomsWhichLevelIsInProject;
                }
                else if (listAllRoomsWhichLevelIsInProject == null || (listAllRoomsWhichLevelIsInProject != null && listAllRoomsWhichLevelIsInProject.Count == 0))
                {
                    System.Windows.Forms.MessageBox.Show(Localization.GetString("messageRoomsWithoutLevels"), ConfigAppDomain.GetComponentName(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                bool spaceFromProjectIsNeeded = true;
                // The stored load setting is consulted only when the document already contains
                // spaces. With no spaces, spaceFromProjectIsNeeded stays true.
                var allSpaces = _elementBrowser.uiApp.ActiveUIDocument.Document.GetElementsFromDocument<Space>(typeof(SpatialElement), false);
                if (allSpaces != null && allSpaces.Count > 0)
                {
                    DataLoadConfigurationFields loadConfigForStandAloneApplication = AlvoNo.Revit.RAS.Functions.CommonFunctions.GetDataLoadConfigurationSettings();
                    if (loadConfigForStandAloneApplication != null)
                    {
                        spaceFromProjectIsNeeded = !loadConfigForStandAloneApplication.SpaceFromProject;
                    }
                }
                ParametersMappingData parametersMappingData = GlobalParameters.GlobalParameters.GetParameterMappingData(_elementBrowser.uiApp.ActiveUIDocument.Document.DisplayUnitSystem);
                Dictionary<string, List<Room>> roomsWithHvacIdGroupedByHvacId = new Dictionary<string, List<Room>>();
                // Groups the rooms by an HVAC id using the mapping for the document's display unit
                // system. An empty result sends control to the direct project placement in the
                // else branch.
                AlvoNo.Revit.RAS.Forms.CommonFunctions.ExtractRoomsWithHvacId(ref roomsWithHvacIdGroupedByHvacId, listSelectedRooms, parametersMappingData, true);
                if(GlobalParameters.GlobalParameters.CheckIfCurrentRegionIsSupported() && spaceFromProjectIsNeeded && roomsWithHvacIdGroupedByHvacId != null && roomsWithHvacIdGroupedByHvacId.Count > 0)
                {
                    bool ownStandAloneApp = false;
                    string filePath = string.Empty;
                    string fileName = string.Empty;
                    bool boundaryErrorOccured = false;
                    // Nothing is placed when no initial file is found or when ownStandAloneApp
                    // comes back true. Neither of those cases has an else branch.
                    if (AlvoNo.Revit.RAS.Functions.CommonFunctions.GetInitialFile("space", ref filePath, ref fileName, ref ownStandAloneApp))
                    {
                        if (!ownStandAloneApp)
                        {
                            // Returns true when spaces were placed through the form. A false
                            // result with boundaryErrorOccured set falls back to per-room project
                            // placement; a false result without that error does nothing more.
                            bool boundariesNow = AlvoNo.Revit.RAS.Forms.CommonFunctions.PlaceSpacesByRoomFromModifyForm(_elementBrowser.uiApp, listSelectedRooms, filePath, fileName, ref boundaryErrorOccured);
                            if (boundariesNow)
                            {
                                try
                                {
                                    _elementBrowser.RefreshAllData(false);
                                }
                                catch (Exception ex)
                                {
                                    // Only a grid refresh failure after a successful placement is
                                    // reported to the user. Failures in the fallback paths are
                                    // swallowed.
                                    System.Windows.Forms.MessageBox.Show(string.Format(Localization.GetString("messageRefreshDataError"), ex.Message), ConfigAppDomain.GetComponentName(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                            }
                            else if (!boundariesNow && boundaryErrorOccured)
                            {
                                try
                                {
                                    PlaceSpaceByProjectFromModify(listSelectedRooms);
                                }
                                catch { }
                            }
                        }
                    }
                }
                else
                {
                    try
                    {
                        PlaceSpaceByProjectFromModify(listSelectedRooms);
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Places a space for each room in the list. It keeps a running count returned by
        /// PlaceSpaceForRoom, collects messages in LoggerByDataTable, and ends with a summary
        /// showing how many rooms were given and how many spaces were inserted.
        /// </summary>
        private void PlaceSpaceByProjectFromModify(List<Element> selectedRooms)
        {
            int insertedSpacesCount = 0;
            if (selectedRooms != null && selectedRooms.Count > 0)
            {
                LoggerByDataTable.Init(false, false, false);
                // Linked-document information is gathered once and reused for every room in both
                // the bounding check and the placement.
                var linkedDocumentsInfo = DocumentInfo.GetAllDocumentsInformation(_elementBrowser.uiApp.ActiveUIDocument.Document, false);
                bool boundsIsNotSetCorrectly = false;
                bool isLinkConfigurationNeeded = false;
                var getLinkedDocuments = _elementBrowser.uiApp.ActiveUIDocument.Document.GetLinkedDocuments();
                // Only the presence of linked documents is needed here, so the list is cleared
                // right after it is checked.
                if (getLinkedDocuments != null && getLinkedDocuments.Count > 0)
                {
                    isLinkConfigurationNeeded = true;
                    getLinkedDocuments.Clear();
                }
                foreach (var selecteElement in selectedRooms)
                {
                    if (selecteElement != null)
                    {
                        Room room = selecteElement as Room;
                        if (room != null)
                        {
                            // Room-bounding of links is checked only until the first problem is
                            // found. After that the flag stays true and the check is skipped for
                            // the remaining rooms.
                            if (isLinkConfigurationNeeded && !boundsIsNotSetCorrectly)
                            {
                                boundsIsNotSetCorrectly = AlvoNo.Revit.RAS.Functions.CommonFunctions.CheckIfRoomBoundingForElementIsSet(linkedDocumentsInfo, boundsIsNotSetCorrectly, room);
                            }
                            // The count is passed in and returned, so each call adds to it.
                            // Example: with four rooms where three placements succeed, the final
                            // count is 3.
                            insertedSpacesCount = AlvoNo.Revit.RAS.Forms.CommonFunctions.PlaceSpaceForRoom(_elementBrowser.uiApp, insertedSpacesCount, room, linkedDocumentsInfo);
                        }
                    }
                }
                // The progress display is closed before the collected log is shown and disposed.
                // The log must be shown before Dispose is called.
                ProgressUtilities.HideCancel();
                ProgressUtilities.Hide();
                LoggerByDataTable.Show(true);
                LoggerByDataTable.Dispose();
                // Example: 5 rooms with 3 spaces inserted fills the message with "5" and "3". A
                // hint about linked document properties is appended when a room-bounding problem
                // was found.
                string message = string.Format(Localization.GetString("messageInsertedSpacesBySelectedRooms"), selectedRooms.Count.ToString(), insertedSpacesCount.ToString());
                if (boundsIsNotSetCorrectly)
                {
                    message = message + "\n" + Localization.GetString("messagePleaseCheckYourLinkedDocumentProperties");
                }
                System.Windows.Forms.MessageBox.Show(message, ConfigAppDomain.GetComponentName(), MessageBoxButtons.OKCancel, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Updates parameters on the selected rooms or spaces. All selected elements must share one
        /// category, which must be Rooms or MEPSpaces.
        /// </summary>
        private void menuItemUpdateRoomSpace_Click(object sender, EventArgs e)
        {
            var selectedElementInfoCSList = _elementBrowser.GetSelectedElementInfoCSList();
            if (selectedElementInfoCSList != null && selectedElementInfoCSList.Count > 0)
            {
                var listSelectedElements = new List<Element>();
                // A set of distinct category ids. Elements without a category are still added to
                // the element list but contribute no id.
                var categroyIdsDict = new HashSet<long>();
                foreach (var elementInfo in selectedElementInfoCSList)
                {
                    if (elementInfo != null && elementInfo.Element != null) 
                    { 
                        listSelectedElements.Add(elementInfo.Element); 
                        if(elementInfo.Element.Category != null && elementInfo.Element.Category.Id != null && !categroyIdsDict.Contains(elementInfo.Element.Category.Id.IntOrLong()))
                        {
                            categroyIdsDict.Add(elementInfo.Element.Category.Id.IntOrLong());
                        }
                    }
                }
                // Zero categories or more than one stops with a message. For example, two rooms
                // plus one space give a set size of 2.
                if(categroyIdsDict.Count > 1 || categroyIdsDict.Count == 0)
                {
                    System.Windows.Forms.MessageBox.Show(Localization.GetString("messagePleaseSelectOnlyOneCartegory"), ConfigAppDomain.GetComponentName(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                // The first element stands for the whole selection from here on, since the check
                // above found only one category. Other categories return silently.
                if(listSelectedElements[0].Category.Id.IntOrLong() != (long)BuiltInCategory.OST_Rooms && listSelectedElements[0].Category.Id.IntOrLong() != (long)BuiltInCategory.OST_MEPSpaces)
                {
                    return;
                }
                bool spaceFromProjectIsNeeded = true;
                DataLoadConfigurationFields loadConfigForStandAloneApplication = AlvoNo.Revit.RAS.Functions.CommonFunctions.GetDataLoadConfigurationSettings();
                // Without stored settings spaceFromProjectIsNeeded stays true, so the parameter
                // form is used. The room or space flag is chosen to match the selected category.
                if (loadConfigForStandAloneApplication != null)
                {
                    if(listSelectedElements[0].Category.Id.IntOrLong() == (long)BuiltInCategory.OST_Rooms)
                    {
                        spaceFromProjectIsNeeded = !loadConfigForStandAloneApplication.RoomFromProject;
                    }
                    else if(listSelectedElements[0].Category.Id.IntOrLong() == (long)BuiltInCategory.OST_MEPSpaces)
                    {
                        spaceFromProjectIsNeeded = !loadConfigForStandAloneApplication.SpaceFromProject;
                    }
                }

                if(spaceFromProjectIsNeeded)
                {
                    bool ownStandAloneApp = false;
                    string filePath = string.Empty;
                    string fileName = string.Empty;
                    if (listSelectedElements[0].Category.Id.IntOrLong() == (long)BuiltInCategory.OST_Rooms)
                    {
                        // The return value is not checked here, so fileName may stay empty when
                        // passed to the form.
                        AlvoNo.Revit.RAS.Functions.CommonFunctions.GetInitialFile("room", ref filePath, ref fileName, ref ownStandAloneApp);
                    }
                    else if(listSelectedElements[0].Category.Id.IntOrLong() == (long)BuiltInCategory.OST_MEPSpaces)
                    {
                        AlvoNo.Revit.RAS.Functions.CommonFunctions.GetInitialFile("space", ref filePath, ref fileName, ref ownStandAloneApp);
                    }
                    // The form receives all the selected elements. The grid is refreshed only when
                    // it closes with OK.
                    var dlg = new GeneralParameterCreatorForm(_elementBrowser.uiApp, Localization.GetString("menuItemUpdateRoomSpace"), listSelectedElements, _initialDirectory, fileName, true, true, true);
                    if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        try
                        {
                            _elementBrowser.RefreshAllData(true);
                        }
                        catch { }
                    }
                }
                else
                {
                    // messageLevel is fixed at 0, so picking categories is always disabled in the
                    // picker below.
                    int messageLevel = 0;
                    HashSet<long> allowableCategoryIds = new HashSet<long>();
                    if (listSelectedElements[0].Category.Id.IntOrLong() == (long)BuiltInCategory.OST_Rooms) { allowableCategoryIds.Add((long)BuiltInCategory.OST_Rooms); } else { allowableCategoryIds.Add((long)BuiltInCategory.OST_MEPSpaces);}
                    // The Revit selection is cleared before the picker opens, so selections made
                    // in the nested browser start empty.
                    if (_elementBrowser.uiApp != null && _elementBrowser.uiApp.ActiveUIDocument != null && _elementBrowser.uiApp.ActiveUIDocument.Selection.GetElementIds().Count > 0)
                    {
                        _elementBrowser.uiApp.ActiveUIDocument.ClearSelection();
                    }

                    // A nested browser uses a fresh controller of this same class with an empty
                    // initial directory. It is limited to the one category of the selection, so
                    // the user picks a source row of the same kind.
                    MODIFY2_TEST formToolbox = new MODIFY2_TEST(false, true, "", "");
                    Modify2CommonCommandsForAreas modify2CommonCommands = new Modify2CommonCommandsForAreas("");
                    formToolbox.FormController = modify2CommonCommands;
                    formToolbox.CategoryIds = allowableCategoryIds;
                    if(formToolbox.buttonAdjustView != null) { formToolbox.buttonAdjustView.Visible = false; }
                    if (messageLevel == 0) { formToolbox.DissablePickCategoriesButton(true); }

                    formToolbox.Text = Localization.GetString("menuItemUpdateRoomSpace");

                    // Repeats while the picker closes with OK. Exactly one chosen row copies its
                    // parameters onto every originally selected element and ends the loop. Any
                    // other count prompts the user, and Cancel on that prompt ends the loop.
                    while(formToolbox.ShowDialog(_elementBrowser.uiApp, "") == System.Windows.Forms.DialogResult.OK)
                    {
                        List<Element> selectedRow = formToolbox.elementBrowser.GetSelectedElements();
                        if(selectedRow != null && selectedRow.Count == 1)
                        {
                            foreach (var item in listSelectedElements)
                            {
                                selectedRow[0].MatchSpaceRoomParameters(item);
                            }
                            _elementBrowser.RefreshAllData(true);
                            break;
                        }
                        else
                        {
                            if(System.Windows.Forms.MessageBox.Show(Localization.GetString("messagePleaseSelectOneDataRow"), CurrentComponent.Component.DisplayName, System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Information) != System.Windows.Forms.DialogResult.OK)
                            {
                                break;
                            }
                        }
                    }
                }
            }
            else
            {
                // Reached when the grid reports no selected elements at all.
                System.Windows.Forms.MessageBox.Show(Localization.GetString("messagePleaseSelectOneDataRow"), ConfigAppDomain.GetComponentName(), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
    }
}
