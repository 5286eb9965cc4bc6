/*
 * Matches Revit rooms and MEP spaces by the string value of an HVAC id parameter, and places
 * spaces for rooms. The collection methods group rooms or spaces into a caller-owned dictionary
 * keyed by that value. The parameter is read by its plain name, or through ParametersMappingData
 * when the mapping has an entry for the HVAC id tooltip name. PlaceSpacesByRoomFromModifyForm
 * drives an InsertSpacesDataReaderForm for selected rooms. PlaceSpaceForRoom creates one space per
 * room: it resolves the room's level via ExtractLevelForRoomAndDocumentInstance, then copies data
 * with AssignRoomNameNumberComments. DuplicateWithoutHvacId and CloneWithValuesWithoutHVAC copy a
 * data reader grid row with a fresh guid and a "-" HVAC id.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Ac.Mui;
using AlvoNo.ElementExtentions;
using AlvoNo.ElementUtils;
using AlvoNo.Revit.Extentions.Common;
using AlvoNo.Revit.Extentions.Common.Controls;
using AlvoNo.Revit.RAS.Functions;
using AlvoNo.Revit.RAS.GlobalParameters;
using AlvoNo.Utilities.Extensions;
using Autodesk.Revit.DB;
using AlvoNo.Utilities;
using AppDomainUtils = AlvoNo.Utilities.AppDomainUtils;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.UI;

namespace AlvoNo.Revit.RAS.Forms
{
    /// <summary>
    /// Stateless static helpers. Each method reads the active mapping or documents it is given, so
    /// calls can be made in any order.
    /// </summary>
    public class CommonFunctions
    {
        /// <summary>
        /// Fills roomsWithHVACID in place, adding to any keys already present. An element qualifies
        /// only if it is a room, passes the optional area check, has a string HVAC id that is set
        /// and not empty, and has a point location. A failure on one room skips only that room. A
        /// failure outside the per-room block replaces the caller's dictionary with null, so
        /// callers must check for null afterwards.
        /// </summary>
        public static void ExtractRoomsWithHvacId(ref Dictionary<string, List<Autodesk.Revit.DB.Architecture.Room>> roomsWithHVACID,
            List<Element> selectedRoomsCollection, ParametersMappingData parameterMappingData, bool chekArea = false)
        {
            try
            {
                foreach (Element e in selectedRoomsCollection)
                {
                    if (e == null || e.Category == null) continue;

                    if (e.Category.Id.IntOrLong() == (long)BuiltInCategory.OST_Rooms)
                    {
                        try
                        {
                            Autodesk.Revit.DB.Architecture.Room r = e as Autodesk.Revit.DB.Architecture.Room;

                            // With chekArea, rooms whose area is below 0.0001 (Revit internal
                            // units) are treated as zero-area and left out.
                            if (chekArea && r.Area < 0.0001)
                            {
                                continue;
                            }

                            Parameter p = null;

                            // Falls back to the plain parameter name when there is no mapping, or
                            // when the mapping has no entry for the HVAC id tooltip name;
                            // otherwise the mapped parameter is resolved on the room.
                            if (parameterMappingData == null || (parameterMappingData != null && !parameterMappingData.ContainsByToolTipName(RoomSpaceGlobalParameters.parameterName_HVACId)))
                            {
                                p = r.GetParameter(RoomSpaceGlobalParameters.parameterName_HVACId);
                            }
                            else
                            {
                                p = parameterMappingData.GetParameterMapedDataByToolTipName(
                                    RoomSpaceGlobalParameters.parameterName_HVACId).GetParameterByMappingData(r);
                            }

                            // The StorageType check keeps numeric HVAC ids out. The LocationPoint
                            // check keeps unplaced rooms out, because later placement casts
                            // Location to LocationPoint.
                            if (p != null && p.StorageType == StorageType.String && p.HasValue &&
                                r.Location != null && r.Location is LocationPoint && !string.IsNullOrEmpty(p.AsString()))
                            {
                                // Rooms that share an id end up in one list: two rooms tagged
                                // "AHU-1" give one key with a two-room list.
                                if (!roomsWithHVACID.ContainsKey(p.AsString()))
                                {
                                    List<Autodesk.Revit.DB.Architecture.Room> list =
                                        new List<Autodesk.Revit.DB.Architecture.Room>();
                                    list.Add(r);
                                    roomsWithHVACID.Add(p.AsString(), list);
                                }
                                else
                                {
                                    roomsWithHVACID[p.AsString()].Add(r);
                                }
                            }
                        }
                        catch
                        {
                            // ignore
                        }
                    }
                }
            }
            catch
            {
                // Null signals total failure to the caller; partial results gathered before the
                // exception are discarded with the dictionary reference.
                roomsWithHVACID = null;
            }
        }

        /// <summary>
        /// Same filtering as ExtractRoomsWithHvacId, but it collects every room of the host and of
        /// the documents listed by DocumentInfo.GetAllDocumentsInformation. It has no exception
        /// handling, so any failure propagates to the caller. The return value counts rooms that
        /// passed the area check, not only those added to the dictionary.
        /// </summary>
        public static int ExtractExistingRooms(Document document, Dictionary<string, List<Autodesk.Revit.DB.Architecture.Room>> roomsWithHVACID, bool chekArea, ParametersMappingData parameterMappingData)
        {
            int roomsExisting = 0;

            List<DocumentInfo> documentsTitleAndTransform = DocumentInfo.GetAllDocumentsInformation(document, false);

            if (documentsTitleAndTransform != null && documentsTitleAndTransform.Count > 0)
            {
                foreach (DocumentInfo d in documentsTitleAndTransform)
                {

                    // Each DocumentInfo carries its own Doc, so rooms from linked models are
                    // gathered in their own coordinates and keyed the same way as host rooms.
                    List<Element> rooms = new FilteredElementCollector(d.Doc).OfCategory(BuiltInCategory.OST_Rooms).ToList();

                    if (rooms != null && rooms.Count > 0)
                    {
                        foreach (Element e in rooms)
                        {
                            if (e == null || e.Category == null) continue;

                            if (e.Category.Id.IntOrLong() == (long)BuiltInCategory.OST_Rooms)
                            {
                                Autodesk.Revit.DB.Architecture.Room r = e as Autodesk.Revit.DB.Architecture.Room;

                                if (chekArea && r.Area < 0.0001)
                                {
                                    continue;
                                }

                                Parameter p = null;

                                if (parameterMappingData == null || (parameterMappingData != null && !parameterMappingData.ContainsByToolTipName(RoomSpaceGlobalParameters.parameterName_HVACId)))
                                {
                                    p = r.GetParameter(RoomSpaceGlobalParameters.parameterName_HVACId);
                                }
                                else
                                {
                                    p = parameterMappingData.GetParameterMapedDataByToolTipName(
                                        RoomSpaceGlobalParameters.parameterName_HVACId).GetParameterByMappingData(r);
                                }

                                // Counted before the HVAC id test. For example, 10 rooms with
                                // nonzero area, of which 3 carry an id, return 10 while the
                                // dictionary gains 3 rooms.
                                roomsExisting++;

                                if (p != null && p.StorageType == StorageType.String && p.HasValue &&
                                    r.Location != null && r.Location is LocationPoint && !string.IsNullOrEmpty(p.AsString()))
                                {
                                    if (!roomsWithHVACID.ContainsKey(p.AsString()))
                                    {
                                        List<Autodesk.Revit.DB.Architecture.Room> list =
                                            new List<Autodesk.Revit.DB.Architecture.Room>();
                                        list.Add(r);
                                        roomsWithHVACID.Add(p.AsString(), list);
                                    }
                                    else
                                    {
                                        roomsWithHVACID[p.AsString()].Add(r);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return roomsExisting;
        }

        /// <summary>
        /// Collects MEP spaces from every document returned by DocumentUtils.GetAllDocuments, keyed
        /// by HVAC id. Unlike the room methods, it has no area filter and no StorageType check, and
        /// an empty string is accepted as a key. The return value counts only spaces that were
        /// added to the dictionary.
        /// </summary>
        public static int ExtractExistingSpaces(Document document, Dictionary<string, List<Space>> spacesWithHVACID, ParametersMappingData parameterMappingData)
        {
            int spacesExisting = 0;

            foreach (Document d in DocumentUtils.GetAllDocuments(document))
            {

                // Null documents in the list are skipped rather than handed to the collector.
                if (d == null) continue;
                List<Element> spaces = new FilteredElementCollector(d).OfCategory(BuiltInCategory.OST_MEPSpaces).ToList();

                if (spaces != null && spaces.Count > 0)
                {
                    foreach (Element e in spaces)
                    {
                        if (e == null || e.Category == null) continue;

                        if (e.Category.Id.IntOrLong() == (long)BuiltInCategory.OST_MEPSpaces)
                        {
                            Space s = e as Space;

                            Parameter p = null;

                            if (parameterMappingData == null || (parameterMappingData != null && !parameterMappingData.ContainsByToolTipName(RoomSpaceGlobalParameters.parameterName_HVACId)))
                            {
                                p = s.GetParameter(RoomSpaceGlobalParameters.parameterName_HVACId);
                            }
                            else
                            {
                                p = parameterMappingData.GetParameterMapedDataByToolTipName(
                                    RoomSpaceGlobalParameters.parameterName_HVACId).GetParameterByMappingData(s);
                            }

                            // The count and the dictionary entry both require a set value, a point
                            // location and a non-null AsString result.
                            if (p != null && p.HasValue &&
                                s.Location != null && s.Location is LocationPoint && p.AsString() != null)
                            {
                                spacesExisting++;

                                if (!spacesWithHVACID.ContainsKey(p.AsString()))
                                {
                                    List<Space> list =
                                        new List<Space>();
                                    list.Add(s);
                                    spacesWithHVACID.Add(p.AsString(), list);
                                }
                                else
                                {
                                    spacesWithHVACID[p.AsString()].Add(s);
                                }
                            }
                        }
                    }
                }
            }
            return spacesExisting;
        }

        /// <summary>
        /// Returns false when rooms is null or initialFile is missing. It also returns false,
        /// setting noHvackIdInTable, when the table loaded from the file has no HVAC id column.
        /// Otherwise the form inserts spaces for the selected rooms. If none are inserted, the user
        /// may continue into the form to handle rooms without an id. The result is the user's
        /// answer to the closing summary box.
        /// </summary>
        public static bool PlaceSpacesByRoomFromModifyForm(UIApplication uiApp, List<Element> rooms, string initialDirectory, string initialFile, ref bool noHvackIdInTable)
        {
            // Only used for the null guard and for the selected-room count shown in the summary.
            List<Element> selected = rooms;

            if (selected != null)
            {
                if (!File.Exists(initialFile))
                {
                    MessageBox.Show(
                          string.Format(Localization.GetString("messageInitialFileWasNotFound"), initialFile),
                          CurrentComponent.Component.DisplayName, MessageBoxButtons.OK,
                          MessageBoxIcon.Information);
                    return false;
                }

                InsertSpacesDataReaderForm insertForm = new InsertSpacesDataReaderForm(uiApp, Localization.GetString("menuItemInsertSpaceBySelectedRooms"), initialDirectory, initialFile, Localization.GetString("commandSpacePlacementConfiguration"), "SpacePlacementConfiguration.xml", true, true, rooms);

                insertForm.DisableButtons = true;

                string groupName = AppDomainUtils.ConfigAppDomain.GetComponentName();
                insertForm.SharedParametersGroupName = groupName;
                // Loads the initial file into dataReader.dataTable, so its columns can be checked
                // for the HVAC id column below.
                insertForm.InvokeDataTableInitializationForInitialFileInDataReader();
                ParametersMappingData parameterMappingData =
                    GlobalParameters.GlobalParameters.GetParameterMappingData(uiApp.ActiveUIDocument.Document.DisplayUnitSystem);
                insertForm.parameterMappingData = parameterMappingData;
                // The column to look for is the mapped parameter's Name when the mapping has an
                // HVAC id entry; otherwise it is the default parameter name.
                string hvacName = RoomSpaceGlobalParameters.parameterName_HVACId;
                if (parameterMappingData != null && parameterMappingData.ContainsByToolTipName(RoomSpaceGlobalParameters.parameterName_HVACId))
                {
                    hvacName = parameterMappingData.GetParameterMapedDataByToolTipName(
                        RoomSpaceGlobalParameters.parameterName_HVACId).Name;
                }

                if (insertForm.dataReader.dataTable.Columns.Contains(hvacName))
                {
                    bool chekByFile = false;

                    // chekByFile is set by the form and later adds a hint to check linked document
                    // properties to the summary.
                    int spaceInserted = insertForm.InsertSpacesBySelectedRooms(ref chekByFile, false);

                    if (spaceInserted == 0)
                    {
                        // OK continues only if the form recorded rooms without an HVAC id. Cancel,
                        // or OK with no such rooms, returns false.
                        if (MessageBox.Show(Localization.GetString("messageNoApropriateSpaceForSelectedRoom"),
                                                   CurrentComponent.Component.DisplayName, MessageBoxButtons.OKCancel,
                                                   MessageBoxIcon.Information) == DialogResult.OK)
                        {
                            if (insertForm._selectedRoomsWithoutHvacID != null && insertForm._selectedRoomsWithoutHvacID.Count > 0)
                            {
                                // A non-OK close of the form returns true without a summary. An OK
                                // close falls through to the summary below.
                                if (insertForm.ShowDialog() != DialogResult.OK)
                                {
                                    return true;
                                }
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }

                    // The total includes spaces the form inserted for rooms without an id. For
                    // example, 3 matched and 2 without an id report 5 inserted out of the selected
                    // count, such as 8.
                    int all = spaceInserted + insertForm.InsertedSpacesWithoutHvac;

                    string message = string.Format(Localization.GetString("messageInsertedSpacesBySelectedRooms"),
                        selected.Count.ToString(),
                        all.ToString());

                    if (chekByFile)
                    {
                        message = message + "\n" + Localization.GetString("messagePleaseCheckYourLinkedDocumentProperties");
                    }

                    if (MessageBox.Show(message,
                                CurrentComponent.Component.DisplayName, MessageBoxButtons.OK,
                                MessageBoxIcon.Information) == DialogResult.OK)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    // Tells the caller the failure was a missing column, not a missing file or a
                    // user cancel.
                    noHvackIdInTable = true;
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Duplicates the one row selected in the data reader grid into the underlying DataTable,
        /// right after its source. The copy gets a new guid and "-" as HVAC id, and the tree is
        /// refreshed afterwards. A grid without a DataTable source does nothing. Every exception is
        /// swallowed, so a failed duplicate leaves no message.
        /// </summary>
        public static void DuplicateWithoutHvacId(DataReaderControl dataReader, DisplayUnit displayUnit)
        {
            try
            {
                if (dataReader.bidBrowser.dataGridView.DataSource is DataTable)
                {
                    DataGridViewRow row = null;

                    // A whole selected row is preferred. A single-row grid with any selected cell
                    // is also accepted, so a user who clicked a cell of the only row need not
                    // select the row header.
                    if (dataReader.bidBrowser.dataGridView.SelectedRows.Count == 1)
                    {
                        row = dataReader.bidBrowser.dataGridView.SelectedRows[0];
                    }
                    else if (dataReader.bidBrowser.dataGridView.Rows.Count == 1 && dataReader.bidBrowser.dataGridView.SelectedCells.Count > 0)
                    {
                        row = dataReader.bidBrowser.dataGridView.SelectedCells[0].OwningRow;
                    }

                    if (row == null)
                    {
                        MessageBox.Show(
                            Localization.GetString("messagePleaseSelectOnlyOneRow"),
                            CurrentComponent.Component.DisplayName,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Information);
                        return;
                    }

                    // The tree node is read before insertion so the same node can be refreshed
                    // afterwards.
                    TreeNode tr = dataReader.bidBrowser.TreeView.SelectedNode;

                    // NewRow gives a detached row with the table's schema; it is not in the table
                    // until InsertAt.
                    DataRow nrow = dataReader.bidBrowser._dataTable.NewRow();

                    nrow = CloneWithValuesWithoutHVAC(row, nrow, displayUnit);

                    // Equal counts mean the grid shows every table row, so the grid index is also
                    // the table index and the copy goes just below it.
                    if (dataReader.bidBrowser.dataGridView.Rows.Count ==
                        dataReader.bidBrowser._dataTable.Rows.Count)
                    {
                        dataReader.bidBrowser._dataTable.Rows.InsertAt(nrow, row.Index + 1);
                    }
                    else
                    {
                        // When the grid shows a filtered subset, grid indices differ from table
                        // indices. For example, grid row 2 may be table row 14: the guid scan
                        // finds it and inserts at 15. If no guid matches, the grid index is used
                        // as is.
                        var insertIndex = row.Index;

                        if (dataReader.bidBrowser._dataTable.Columns.Contains("guid"))
                        {
                            for (int i = 0; i < dataReader.bidBrowser._dataTable.Rows.Count; i++)
                            {
                                if (dataReader.bidBrowser._dataTable.Rows[i]["guid"].ToString().Equals(
                                    row.Cells["guid"].Value.ToString()))
                                {
                                    insertIndex = i + 1;
                                    break;
                                }
                            }

                            dataReader.bidBrowser._dataTable.Rows.InsertAt(nrow, insertIndex);
                        }
                        else
                        {
                            //ignore-no guid column in datatable
                        }
                    }

                    // A root node is refreshed by passing null, and a child node by passing the
                    // node itself.
                    if (tr.Parent != null)
                    {
                        dataReader.bidBrowser.UpdateTree(tr);
                    }
                    else
                    {
                        dataReader.bidBrowser.UpdateTree(null);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Fills rowTo from rowFrom cell by cell, using the same position i. This relies on the
        /// grid columns being in the same order as the DataTable columns. Column names are compared
        /// ignoring case. The HVAC id column name is resolved from the mapping for the given
        /// display unit.
        /// </summary>
        private static DataRow CloneWithValuesWithoutHVAC(DataGridViewRow rowFrom, DataRow rowTo, DisplayUnit displayUnit)
        {

            ParametersMappingData parameterMappingData =
                GlobalParameters.GlobalParameters.GetParameterMappingData(displayUnit);
            string hvacName = RoomSpaceGlobalParameters.parameterName_HVACId;
            if (parameterMappingData != null && parameterMappingData.ContainsByToolTipName(RoomSpaceGlobalParameters.parameterName_HVACId))
            {
                hvacName = parameterMappingData.GetParameterMapedDataByToolTipName(
                    RoomSpaceGlobalParameters.parameterName_HVACId).Name;
            }

            for (int i = 0; i < rowFrom.Cells.Count; i++)
            {
                if (rowFrom.Cells[i].OwningColumn.Name.ToLower().Equals("guid"))
                {
                    // A new guid keeps the copy distinguishable from its source, which
                    // DuplicateWithoutHvacId uses to locate rows.
                    rowTo[i] = Guid.NewGuid().ToString();
                }
                else if (rowFrom.Cells[i].OwningColumn.Name.ToLower().Equals(hvacName.ToLower()))
                {
                    // "-" marks the copy as having no HVAC id, so it will not match a room by id.
                    rowTo[i] = "-";
                }
                else
                {
                    rowTo[i] = rowFrom.Cells[i].Value;
                }
            }

            return rowTo;
        }

        /// <summary>
        /// Finds the link instance whose document title equals the room's document title, ignoring
        /// case, and a level for the room in host terms. For a host room the level comes from the
        /// room itself. For a linked room, the room point is transformed into host coordinates and
        /// the host level is found from that point. Any exception leaves roomLevel null, but
        /// documentInstance keeps what was found.
        /// </summary>
        public static void ExtractLevelForRoomAndDocumentInstance(List<DocumentInfo> documentsInfo, Document document, Autodesk.Revit.DB.Architecture.Room r, out Instance documentInstance, out Level roomLevel)
        {
            documentInstance = null;

            if (documentsInfo != null && r != null && r.Document != null && r.Document.Title != null)
            {
                foreach (DocumentInfo d in documentsInfo)
                {
                    // Entries without a link instance are skipped. When a link is placed more than
                    // once, only the first matching instance is used.
                    if (r.Document.Title.ToLower().Equals(d.DocTitle.ToLower()))
                    {
                        if (d.LinkDocInst == null)
                        {
                            continue;
                        }
                        else
                        {
                            documentInstance = d.LinkDocInst;
                            break;
                        }
                    }
                }
            }

            roomLevel = null;

            try
            {
                if (documentInstance == null)
                {
                    roomLevel = r.GetLevel();
                    // Falls back to the Level() extension when GetLevel() gives null.
                    if (roomLevel == null &&  r.Level() != null)
                    {
                        roomLevel = r.Level();
                    }
                }
                else
                {
                    // The cast throws for a room without a point location, which the catch turns
                    // into a null level.
                    XYZ p = ((LocationPoint)r.Location).Point;
                    Transform transoform = documentInstance.GetTransform();
                    if (transoform != null &&
                        transoform.Origin != null)
                    {
                        // OfPoint maps the point from link coordinates into host coordinates, so
                        // the level lookup in document matches the link's placement.
                        p = transoform.OfPoint(p);
                    }

                    roomLevel = p.GetLevelFromStartPoint(document);
                }
            }
            catch (Exception)
            {
                roomLevel = null;
            }
        }

        /// <summary>
        /// Creates one space in the active document at the room's point, returning spaceInserted
        /// plus one on success or unchanged otherwise. It skips the room, with a log line where
        /// shown, when no level is found, a space already exists there, the phases differ, or the
        /// new space has no boundary. It creates and deletes elements, so it must run inside an
        /// open transaction on the active document.
        /// </summary>
        public static int PlaceSpaceForRoom(UIApplication uiApp, int spaceInserted, Autodesk.Revit.DB.Architecture.Room r, List<DocumentInfo> documentsInfo)
        {
            try
            {
                Autodesk.Revit.DB.Instance documentInstance;
                Autodesk.Revit.DB.Level roomLevel;

                CommonFunctions.ExtractLevelForRoomAndDocumentInstance(documentsInfo, uiApp.ActiveUIDocument.Document, r, out documentInstance, out roomLevel);

                if (roomLevel != null)
                {
                    try
                    {
                        // Snaps to a level of the active document by elevation or nearest. If the
                        // lookup throws, the level found earlier is kept.
                        roomLevel = LevelUtils.GetLevelByElevationOrNearest(roomLevel.Elevation, false, uiApp.ActiveUIDocument.Document, null, false, false);
                    }
                    catch
                    {
                    }
                }

                if (roomLevel != null)
                {
                    UV pPoint = null;
                    XYZ tempPoint = null;

                    // Location is cast without a check; a room without a point location throws
                    // into the outer catch, and the count is returned unchanged.
                    XYZ roomCeneterPoint = ((LocationPoint)r.Location).Point;

                    if (documentInstance == null)
                    {
                        pPoint = new UV(roomCeneterPoint.X, roomCeneterPoint.Y);
                        tempPoint = new XYZ(roomCeneterPoint.X, roomCeneterPoint.Y, roomCeneterPoint.Z);
                    }
                    else
                    {
                        // Linked rooms are placed at their host-space position. Without a usable
                        // transform, the raw link coordinates are used.
                        Transform transoform = documentInstance.GetTransform();

                        if (transoform != null &&
                                transoform.Origin != null)
                        {
                            roomCeneterPoint = transoform.OfPoint(roomCeneterPoint);
                            pPoint = new UV(roomCeneterPoint.X, roomCeneterPoint.Y);
                            tempPoint = new XYZ(roomCeneterPoint.X, roomCeneterPoint.Y, roomCeneterPoint.Z);
                        }
                        else
                        {
                            pPoint = new UV(roomCeneterPoint.X, roomCeneterPoint.Y);
                            tempPoint = new XYZ(roomCeneterPoint.X, roomCeneterPoint.Y, roomCeneterPoint.Z);
                        }
                    }

                    List<Document> allDocs = null;
                    try
                    {
                        allDocs = DocumentUtils.GetAllDocuments(uiApp.ActiveUIDocument.Document);

                        // The search point is lifted 0.5 internal units (feet) above the room
                        // point before existing spaces are probed.
                        tempPoint = new XYZ(tempPoint.X, tempPoint.Y, tempPoint.Z + 0.5);

                        // A null or empty document list falls back to the active document alone,
                        // so the existence check still runs.
                        if (allDocs == null)
                        {
                            allDocs = new List<Document>();
                            allDocs.Add(uiApp.ActiveUIDocument.Document);
                        }
                        if (allDocs != null && allDocs.Count == 0)
                        {
                            allDocs = new List<Document>();
                            allDocs.Add(uiApp.ActiveUIDocument.Document);
                        }

                        Phase phaseForSpaceExist = Functions.CommonFunctions.GetPhaseForSearchBySpatialElement(r, uiApp);

                        foreach (Document doc in allDocs)
                        {
                            if (doc != null)
                            {
                                bool fromLinkDoc = doc.IsDocumentLinked(uiApp.ActiveUIDocument.Document);

                                Autodesk.Revit.DB.Mechanical.Space s =
                                    SpatialElementUtils.GetSpaceAtPointWithPhasePriority(tempPoint, doc, phaseForSpaceExist, fromLinkDoc);
                                // A space already found at that point, in any document, means
                                // nothing is created. Running twice over the same rooms therefore
                                // does not duplicate spaces.
                                if (s != null)
                                {
                                    return spaceInserted;
                                }
                            }
                        }
                    }
                    catch
                    {

                    }

                    Phase activePhase = uiApp.ActiveUIDocument.ActiveView.GetPhase();
                    Phase phaseForSpatialEleSearch = Functions.CommonFunctions.GetPhaseForSearchBySpatialElement(r, uiApp);

                    // Spaces are only created when the active view's phase matches the room's
                    // search phase. For example, a room found in an Existing phase while the view
                    // shows New Construction is logged and skipped.
                    if (activePhase != null && phaseForSpatialEleSearch != null && activePhase.Id != phaseForSpatialEleSearch.Id)
                    {
                        try
                        {
                            if (r != null)
                            {
                                LoggerByDataTable.WriteLine(
                                    string.Format(Localization.GetString("messageDifferentPhase"), r.Name, r.Id.IntOrLong()));
                            }
                        }
                        catch
                        {
                            //ignore
                        }

                        return spaceInserted;
                    }

                    Space space = null;

                    try
                    {
                        if (phaseForSpatialEleSearch != null)
                        {
                            space = uiApp.ActiveUIDocument.Document.Create.NewSpace(
                                roomLevel, phaseForSpatialEleSearch, pPoint);
                        }
                        else
                        {
                            space = uiApp.ActiveUIDocument.Document.Create.NewSpace(
                                roomLevel, pPoint);
                        }
                    }
                    catch
                    {
                        space = uiApp.ActiveUIDocument.Document.Create.NewSpace(
                            roomLevel, pPoint);
                    }

                    try
                    {
                        if (r.UpperLimit != null)
                        {
                            // The room's upper limit is matched to a host level by elevation, like
                            // the base level.
                            Level upLevel = LevelUtils.GetLevelByElevationOrNearest(
                                r.UpperLimit.Elevation, false, uiApp.ActiveUIDocument.Document, null, false, false);

                            if (upLevel != null)
                            {
                                space.UpperLimit = upLevel;
                            }
                        }
                    }
                    catch
                    {
                    }

                    try
                    {
                        // With an upper limit, the room's LimitOffset is used. Without one, the
                        // offset is ROOM_UPPER_OFFSET plus BaseOffset. For example, 10 plus 1
                        // gives 11.
                        double offsetLimit = r.LimitOffset;

                        if (space.UpperLimit == null)
                        {
                            Parameter limitOffsetParam = r.GetParameter(BuiltInParameter.ROOM_UPPER_OFFSET);

                            if (limitOffsetParam != null)
                            {
                                offsetLimit = limitOffsetParam.AsDouble() + r.BaseOffset;
                            }
                        }

                        space.LimitOffset = offsetLimit;
                    }
                    catch
                    {
                    }

                    try
                    {
                        space.BaseOffset = r.BaseOffset;
                    }
                    catch
                    {
                    }

                    try
                    {
                        // Regeneration lets the new space's limits and offsets take effect before
                        // its boundary is computed.
                        uiApp.ActiveUIDocument.Document.Regenerate();

                        SpatialElementBoundaryOptions sbo = new SpatialElementBoundaryOptions();

                        IList<IList<BoundarySegment>> b = space.GetBoundarySegments(sbo);
                        // A space without boundary segments is deleted and logged, and the count
                        // is not increased.
                        if (b == null || b.Count < 1)
                        {
                            DocumentUtils.DeleteElement(uiApp.ActiveUIDocument.Document, space);
                            try
                            {
                                if (r != null)
                                {
                                    LoggerByDataTable.WriteLine(
                                        string.Format(Localization.GetString("messageSpaceNoBoundaryForRoom"), r.Name, r.Id.IntOrLong()));
                                }
                            }
                            catch
                            {
                                //ignore
                            }

                            return spaceInserted;
                        }
                    }
                    catch
                    {
                    }

                    // Name, number, comments, department and HVAC id are copied only once the
                    // space has survived the boundary check.
                    if (r != null && space != null)
                    {
                        AssignRoomNameNumberComments(r, space, uiApp.ActiveUIDocument.Document.DisplayUnitSystem);
                    }

                    spaceInserted++;
                }
                else
                {
                    try
                    {
                        if (r != null)
                        {
                            LoggerByDataTable.WriteLine(
                                string.Format(Localization.GetString("messageLevelForRoomNotFound"), r.Name, r.Id.IntOrLong()));
                        }
                    }
                    catch
                    {
                        //ignore
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure returns the count unchanged; the message is only kept in a local
                // variable.
                string err1 = ex.Message;
                //ignore
            }

            return spaceInserted;
        }

        /// <summary>
        /// Copies name, number, comments and department from the room to the space. Each Set is
        /// guarded on its own, so one failing parameter does not stop the others. The HVAC id goes
        /// the other way: a room value of "0" or "0.0" is overwritten with the space's value.
        /// </summary>
        public static void AssignRoomNameNumberComments(Autodesk.Revit.DB.Architecture.Room r, Space s, DisplayUnit displayUnit)
        {
            Parameter rn = r.GetParameter(BuiltInParameter.ROOM_NAME);
            Parameter rnum = r.GetParameter(BuiltInParameter.ROOM_NUMBER);
            Parameter rcom = r.GetParameter(BuiltInParameter.ALL_MODEL_INSTANCE_COMMENTS);
            Parameter rdep = r.GetParameter(BuiltInParameter.ROOM_DEPARTMENT);
            // The department label is the display name of ROOM_DEPARTMENT, and the space's
            // department parameter is looked up by that name rather than by the built-in id.
            string rphasename = LabelUtils.GetLabelFor(BuiltInParameter.ROOM_DEPARTMENT);

            Parameter sn = s.GetParameter(BuiltInParameter.ROOM_NAME);
            Parameter snum = s.GetParameter(BuiltInParameter.ROOM_NUMBER);
            Parameter scom = s.GetParameter(BuiltInParameter.ALL_MODEL_INSTANCE_COMMENTS);
            // The space parameter found by the department label is written below only when both it
            // and the room's department store strings.
            Parameter sdep = s.GetParameter(rphasename);

            Parameter rphvac = null;
            Parameter hvacSpace = null;

            ParametersMappingData parameterMappingData =
                GlobalParameters.GlobalParameters.GetParameterMappingData(displayUnit);

            // The room and the space resolve the HVAC id the same way, through the mapping or the
            // plain name, so both sides refer to the same parameter.
            if (parameterMappingData != null && parameterMappingData.ContainsByToolTipName(RoomSpaceGlobalParameters.parameterName_HVACId))
            {
                rphvac = parameterMappingData.GetParameterMapedDataByToolTipName(
                    RoomSpaceGlobalParameters.parameterName_HVACId).GetParameterByMappingData(r);
                hvacSpace = parameterMappingData.GetParameterMapedDataByToolTipName(
                    RoomSpaceGlobalParameters.parameterName_HVACId).GetParameterByMappingData(s);
            }
            else
            {
                rphvac = r.GetParameter(RoomSpaceGlobalParameters.parameterName_HVACId);
                hvacSpace = s.GetParameter(RoomSpaceGlobalParameters.parameterName_HVACId);
            }

            if (rn != null && sn != null)
            {
                try
                {
                    sn.Set(rn.AsString());
                }
                catch
                {
                }
            }

            if (rnum != null && snum != null)
            {
                try
                {
                    snum.Set(rnum.AsString());
                }
                catch
                {
                }
            }

            if (rcom != null && scom != null)
            {
                try
                {
                    scom.Set(rcom.AsString());
                }
                catch
                {
                }
            }

            try
            {
                if (rdep != null && sdep != null)
                {
                    if (rdep.StorageType == StorageType.String && sdep.StorageType == StorageType.String)
                    {
                        try
                        {
                            sdep.Set(rdep.AsString());
                        }
                        catch
                        {
                        }
                    }
                }
            }
            catch
            {
            }

            if (rphvac != null && hvacSpace != null)
            {
                try
                {
                    // A null room value makes AsString().ToLower() throw, which the catch absorbs,
                    // leaving both values as they were.
                    if (rphvac.AsString().ToLower().Equals("0".ToLower()) || rphvac.AsString().ToLower().Equals("0.0".ToLower()))
                    {
                        rphvac.Set(hvacSpace.AsString());
                    }
                }
                catch
                {
                }
            }
        }
    }
}
