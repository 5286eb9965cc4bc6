/*
 * Places a Revit room or MEP space at a picked point, then settles its base level, upper limit and
 * offsets from the building elements around it. InsertRoom and InsertSpace each create the element
 * on the active view's level and regenerate. They then pass it through
 * CheckIfSpatialElementHasBoundary, which deletes it when it has no boundary. GetNewPlacementLevel
 * probes below the click, just above it, and finally for doors to find a better base level, while
 * LookForUpperLimit probes upward for a ceiling-like element; the element may then be rebuilt on
 * another level. When no upper level fits, the configuration dialog can run, and
 * AssignUpperLevelAndOffsetsForPlacedSpatialElement writes the final limits using a configuration
 * object that the dialog may have changed in place.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using AlvoNo.ElementExtentions;
using AlvoNo.ElementUtils;
using AlvoNo.Geometry;
using AlvoNo.Revit.RAS.Forms;
using AlvoNo.Revit.UnitUtilities;
using AlvoNo.Utilities;
using AlvoNo.Utilities.AppDomainUtils;
using AlvoNo.Utilities.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Linq.Expressions;

namespace AlvoNo.Revit.RAS.Functions
{
    /// <summary>
    /// class SpatialElementPlacementManager
    /// </summary>
    public class SpatialElementPlacementManager
    {

        /// <summary>
        /// Spatial element placement by element type selection
        /// </summary>
        /// <param name="uiApp">Revit application</param>
        /// <param name="placePoint">point where is placed space insert manipulator handle</param>
        /// <param name="newSpace">placed space</param>
        /// <returns></returns>
        public static bool InsertSpace(UIApplication uiApp,  XYZ placePoint, ref Autodesk.Revit.DB.Mechanical.Space newSpace, ref bool goToLevel, ref Room extractedRoom, bool disableGoToAndSetBy, bool lookForRoom, Phase phaseForCreation)
        {
            // Outer guard for the space workflow: any exception not handled by an inner block,
            // such as a null active document or view, ends in an error box with the exception text
            // and a false result.
            try
            {
                // The space workflow reads its own XML configuration; a null result means the file
                // could not be read, and the final else reports that and returns false.
                RoomSpaceConfigurationMembers configuration = CommonFunctions.DeserializeConfigurationFile("SpacePlacementConfiguration.xml");
                if (configuration != null)
                {
                    #region Gain visibility feature
                    // Forces rooms and spaces to be visible before placing; a failure here is
                    // swallowed so that placement still goes ahead.
                    try
                    {
                        ViewUtils.SetFullVisibilityForRoomsAndSpacesCategory(uiApp);
                    }
                    catch{}
                    #endregion

                    // Gathers the host and its linked documents; this list drives the room lookup
                    // below and the top-element check later.
                    List<Document> allDocs = DocumentUtils.GetAllDocuments(uiApp.ActiveUIDocument.Document);
                    // A null or empty list falls back to the active document alone, so the loops
                    // that follow always have at least the host to search.
                    if (allDocs == null || (allDocs != null && allDocs.Count == 0))
                    {
                        allDocs = new List<Document>();
                        allDocs.Add(uiApp.ActiveUIDocument.Document);
                    }

                    // Only when lookForRoom is set does the space try to match an existing room;
                    // otherwise the no-room branch runs.
                    if (lookForRoom)
                    {
                        // The probe point is lifted 0.5 above the click so it is tested slightly
                        // above the click height rather than exactly at it, e.g. a click at Z 0 is
                        // tested at Z 0.5.
                        XYZ extractPoint = new XYZ(placePoint.X, placePoint.Y, placePoint.Z + 0.5);
                        // The active document is searched first, with false passed because it is
                        // not a link.
                        extractedRoom = SpatialElementUtils.GetRoomAtPointWithPhasePriority(extractPoint, uiApp.ActiveUIDocument.Document, phaseForCreation, false);
                        try
                        {
                            // Every document is then searched in order, and each hit replaces the
                            // previous one, so the last document in allDocs that has a room at the
                            // point wins over the active-document result. An exception stops the
                            // loop and keeps whatever was found so far.
                            foreach (Document doc in allDocs)
                            {
                                if (doc != null)
                                {
                                    bool isLink = DocumentUtils.IsDocumentLinked(doc, uiApp.ActiveUIDocument.Document);
                                    Room x = SpatialElementUtils.GetRoomAtPointWithPhasePriority(extractPoint, doc, phaseForCreation, isLink);
                                    if (x != null)
                                    {
                                        extractedRoom = x;
                                    }
                                }
                            }
                        }
                        catch{}
                    }
                    else
                    {
                        // extractedRoom is a ref parameter, so it is cleared here to keep a value
                        // passed in by the caller from steering the branch below.
                        extractedRoom = null;
                    }

                    //space found point
                    if (extractedRoom != null)
                    {
                        // Failures while building the space from a room are shown with the
                        // exception text and give false.
                        try
                        {
                            // Starts from the active view's level; this is replaced below when the
                            // room has a level that maps to the host.
                            Level insertionLevel = uiApp.ActiveUIDocument.ActiveView.GenLevel;
                            UV uv = new UV(placePoint.X, placePoint.Y);
                            Autodesk.Revit.DB.Mechanical.Space placedSpace = null;

                            //nadjemo mozda bolju etazu
                                if (LevelUtils.Level(extractedRoom) != null)
                                {
                                    // Looks up a host level from the elevation of the room's
                                    // level, which matters when the room comes from a linked
                                    // document whose levels are different elements.
                                    Level nearestLevelByRoom = LevelUtils.GetLevelByElevationOrNearest(LevelUtils.Level(extractedRoom).Elevation, false, uiApp.ActiveUIDocument.Document);
                                    if (nearestLevelByRoom != null)
                                    {
                                        insertionLevel = nearestLevelByRoom;
                                    }
                                }

                                // Creates the space on the chosen level at the click's XY, passing
                                // the found room along to the creation helper.
                                placedSpace = SpatialElementUtils.CreateSpaceByRoomPhase(uiApp.ActiveUIDocument.Document, insertionLevel, uv, extractedRoom);

                            // Regenerates so the new space's boundary is calculated before
                            // GetBoundarySegments reads it in the check.
                            uiApp.ActiveUIDocument.Document.Regenerate();

                            // A false result means the space had no boundary; the check has
                            // already shown a message and deleted it, so this branch only returns
                            // false.
                            if (CheckIfSpatialElementHasBoundary(placedSpace, uiApp))
                            {
                                #region Set upper limit for placed space
                                // The room's upper limit is likewise mapped to a host level by
                                // elevation; when the room has none, or no host level is found,
                                // the space keeps its default upper limit.
                                if (extractedRoom.UpperLimit != null)
                                {
                                    Level upperLimit = LevelUtils.GetLevelByElevationOrNearest(extractedRoom.UpperLimit.Elevation, false, uiApp.ActiveUIDocument.Document);
                                    if (upperLimit != null)
                                    {
                                        placedSpace.UpperLimit = upperLimit;
                                    }
                                }
                                #endregion

                                #region Assign Offset for placedSpace
                                // The limit offset is copied from the room first; if that setter
                                // throws, the configured value is tried, and 0.0 is the last
                                // resort. Only a failure of that last assignment reaches the catch
                                // below.
                                try
                                {
                                    placedSpace.LimitOffset = extractedRoom.LimitOffset;
                                }
                                catch
                                {
                                    try
                                    {
                                        placedSpace.LimitOffset = configuration.LimitOffset;
                                    }
                                    catch
                                    {
                                        placedSpace.LimitOffset = 0.0;
                                    }
                                }
                                // The base offset follows the same room, configuration, then zero
                                // fallback order as the limit offset.
                                try
                                { 
                                  placedSpace.BaseOffset = extractedRoom.BaseOffset;
                                }
                                catch
                                {
                                    try
                                    {
                                        placedSpace.BaseOffset = configuration.BaseOffset;
                                    }
                                    catch
                                    {
                                        placedSpace.BaseOffset = 0.0;
                                    }
                                }
                       
                                #endregion

                                //return placed space
                                newSpace = placedSpace;
                                // Success: newSpace now carries the space built from the room.
                                return true;
                            }
                            else
                            {
                                //delete space since it does not have any boundary or it has weird boundaries(without any boundary segment)
                                return false;
                            } 
                        }
                        catch (Exception ex)
                        {
                            // Shows the exception text with the component's display name as
                            // caption.
                            MessageBox.Show(ex.Message, CurrentComponent.Component.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return false;
                        }
                    }
                    //space not found point
                    else if(extractedRoom == null)
                    {
                        //insert space
                        Level insertionLevel = uiApp.ActiveUIDocument.ActiveView.GenLevel;
                        // The no-room branch creates a free space on the active view's level at
                        // the click's XY.
                        UV uv = new UV(placePoint.X, placePoint.Y);
                        Autodesk.Revit.DB.Mechanical.Space placedSpace = null;

                        // With a phase the phase-taking overload is used; if creation throws for
                        // any reason, the phase-less overload is tried once more, and an exception
                        // from that retry goes to the outer handler.
                        try{
                        if (phaseForCreation != null)
                        {
                            placedSpace = uiApp.ActiveUIDocument.Document.Create.NewSpace(insertionLevel, phaseForCreation, uv);
                        }
                        else
                        {
                            placedSpace = uiApp.ActiveUIDocument.Document.Create.NewSpace(insertionLevel, uv);
                        }
                        }
                        catch{
                        placedSpace = uiApp.ActiveUIDocument.Document.Create.NewSpace(insertionLevel, uv);
                        
                        }

                        // Regenerates so the new space has a computed boundary before it is
                        // checked.
                        uiApp.ActiveUIDocument.Document.Regenerate();

                        // A space with no boundary is deleted inside the check, leaving nothing to
                        // clean up here.
                        if (CheckIfSpatialElementHasBoundary(placedSpace, uiApp))
                        {
                            //nth,nth+1,nth+2
                            BoundingBoxXYZ bbox = placedSpace.get_BoundingBox(null);
                            // All probes below are centred on this bounding box; without one no
                            // further work is done and false is returned.
                            if (bbox != null)
                            {
                                // Builds the document list with link instances; the host is
                                // appended last with no instance, and the probes read a null
                                // instance as host coordinates.
                                List<DocumentInfo> allDocumentInformationData = GetAllDocumentsInformation(uiApp.ActiveUIDocument.Document);

                                //nadjemo etazu gde je upao
                                #region nadjemo etazu 
                                double half = GetHalfOfDefaulHeigth(configuration);
                                // placementElement will hold the floor-like element or door that
                                // decided the base level, and cancelInsert is raised when a hit in
                                // a link has no matching host level.
                                Element placementElement = null;
                                bool cancelInsert = false;
                                // GetNewPlacementLevel probes around the space's box centre and
                                // returns a better base level, or null when nothing is found or
                                // the insert must be cancelled.
                                Level newPlacementLevel = GetNewPlacementLevel(uiApp, placePoint, bbox, half, insertionLevel, allDocumentInformationData, allDocs, ref placementElement, ref cancelInsert, placedSpace);
                                
                                // On cancel the space is deleted and false returned;
                                // GetNewPlacementLevel has already shown the user why.
                                if (cancelInsert)
                                {
                                    //delete placed space
                                    if (placedSpace != null)
                                    {
                                        try
                                        {
                                            DocumentUtils.DeleteElement(uiApp.ActiveUIDocument.Document, placedSpace);
                                        }
                                        catch{}

                                    }

                                    return false;
                                }
                                #endregion

                                //looking for upper limit
                                Element upperElement = null;
                                // Looks up to 100 units above the click for the nearest element
                                // whose level lies above the insertion level; placementElement is
                                // passed in so the floor under the space is not taken as its
                                // ceiling. upperElement receives the element chosen.
                                Level newUpperLimit = LookForUpperLimit(uiApp, insertionLevel, placePoint, bbox, half, allDocs, allDocumentInformationData, placementElement, ref upperElement, ref cancelInsert);
                                // Here cancelInsert means an element above lies in a link on a
                                // level that has no host counterpart, so the user is told and the
                                // space removed.
                                if (cancelInsert)
                                {
                                    string linkedElement = Ac.Mui.Localization.GetString("globalCaptionSpace");
                                    MessageBox.Show(string.Format(Ac.Mui.Localization.GetString("messageLinkedElementNoLevelInCurrent"), linkedElement), CurrentComponent.Component.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    //delete placed space
                                    if (placedSpace != null)
                                    {
                                        try
                                        {
                                            DocumentUtils.DeleteElement(uiApp.ActiveUIDocument.Document, placedSpace);
                                        }
                                        catch{}
                                    }

                                    return false;
                                }

                                //replacing placed space if level is not the current one
                                if (placementElement != null && newPlacementLevel != null && newPlacementLevel.Id.IntOrLong() != insertionLevel.Id.IntOrLong())
                                {
                                    // Deletes the space and creates a new one at the same XY on
                                    // the found level; a null result means the replacement failed
                                    // and its error was already shown.
                                    placedSpace = ReplaceSpaceWithNewPlacementLevel(uiApp, uv, placedSpace, newPlacementLevel);
                                    if (placedSpace == null)
                                    {
                                        return false;
                                    }

                                    // From here on heights are measured from the new base level.
                                    insertionLevel = newPlacementLevel;
                                }

                                    //not found upper limit level
                                    #region new level desired by user
                                    if (newUpperLimit == null)
                                    {
                                        // Target height for a new upper limit, e.g. DefaultHeight
                                        // 10, LimitOffset 1 and BaseOffset 0.5 give 10 + 1 − 0.5 =
                                        // 10.5 above the insertion level.
                                        double defaultHeight = configuration.DefaultHeight + configuration.LimitOffset - configuration.BaseOffset;

                                        // Asks for a level near the insertion elevation plus that
                                        // target height.
                                        newUpperLimit = LevelUtils.GetNearestLevel(insertionLevel.Elevation, defaultHeight, uiApp.ActiveUIDocument.Document);
                                        if (newUpperLimit != null)
                                        {
                                            // If the level found is not at the target within
                                            // 0.0001 the dialog is shown, e.g. insertion at 0,
                                            // target 10.5 and a level at 12.0 differ by 1.5; an
                                            // exact match is used without asking.
                                            if (System.Math.Abs(newUpperLimit.Elevation - insertionLevel.Elevation - defaultHeight) > 0.0001)
                                            {
                                                Level newInsertionLevel = null;
                                                // The dialog can change the upper limit and, by
                                                // element pick, the insertion level. On OK it also
                                                // zeroes the configuration's offsets and resets its
                                                // height, which the assignment step below then
                                                // reads. A false result is a cancel, and the space
                                                // is deleted.
                                                if (!ConfigurationFormInvoke(true, uiApp, insertionLevel, ref newUpperLimit, ref newInsertionLevel, configuration, Ac.Mui.Localization.GetString("commandSpacePlacementConfiguration"), "SpacePlacementConfiguration.xml", ref goToLevel, disableGoToAndSetBy))
                                                {
                                                    //delete placed space
                                                    if (placedSpace != null)
                                                    {
                                                        try
                                                        {
                                                            DocumentUtils.DeleteElement(uiApp.ActiveUIDocument.Document, placedSpace);
                                                        }
                                                        catch{}
                                                    }
                                                    placedSpace = null;

                                                    return false;
                                                }

                                                // A non-null newInsertionLevel means the user picked
                                                // an element on another level, so the space is
                                                // rebuilt there.
                                                if (newInsertionLevel != null)
                                                {
                                                    //changed level from form so delete space and insert new one on changed level
                                                    placementElement = null;
                                                    placedSpace = ReplaceSpaceWithNewPlacementLevel(uiApp, uv, placedSpace, newInsertionLevel);
                                                    if (placedSpace == null)
                                                    {
                                                        return false;
                                                    }

                                                    // Keeps the insertion level in step with the rebuilt
                                                    // space.
                                                    insertionLevel = newInsertionLevel;
                                                }
                                            }
                                        }
                                    }
                                    #endregion
                                    //end not found upper limit level
                                    if (newUpperLimit != null)
                                    {
                                        // Looks just below the chosen upper limit for another
                                        // space at the click's XY; if one sits on a different,
                                        // lower level, the upper limit is lowered to that level.
                                        CheckIfThereIsSpatialElementAtTop(placedSpace, uiApp.ActiveUIDocument.Document, placePoint, allDocs, allDocumentInformationData, ref newUpperLimit, ref upperElement);
                                    }

                                    #region assign upper limit and offsets
                                    // Writes the upper limit and offsets; parameters of
                                    // upperElement and placementElement, when present, override
                                    // the configured offsets.
                                    AssignUpperLevelAndOffsetsForPlacedSpatialElement(uiApp, configuration, placedSpace, placementElement, upperElement, newUpperLimit);
                                #endregion
                                

                                //return placed space
                                newSpace = placedSpace;
                                // Success on the no-room branch.
                                return true;
                            }
                            // Reached when the space had no bounding box.
                            return false;
                        }
                        else
                        {
                            //delete space since it does not have any boundary or it has weird boundaries(without any boundary segment)
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }

                }
                else
                {
                    // Reports that the configuration file could not be opened and gives false.
                    MessageBox.Show(string.Format(Ac.Mui.Localization.GetString("messageConfigurationFileOpenFail"), "Rooms"), ConfigAppDomain.GetComponentName(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
            catch (Exception ex)
            {
                // Prefixes the localized error text to the exception message.
                MessageBox.Show(Ac.Mui.Localization.GetString("messagePlaceSpaceError") + ex.Message, ConfigAppDomain.GetComponentName(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Probes 0.5 below the proposed upper limit at the click's XY for another element of the
        /// same kind as the placed one: rooms for a room and spaces otherwise. allDocs is searched
        /// in order and the search stops at the first hit. If the hit is not the placed element
        /// itself, CheckIfPlacedSpatialElementUpperLimitMustBeChanged decides whether to lower the
        /// limit. Any exception, for instance from a null allDocs, leaves both ref values as they
        /// were.
        /// </summary>
        private static void CheckIfThereIsSpatialElementAtTop(SpatialElement spatialElement, Document document, XYZ placePoint, List<Document> allDocs, List<DocumentInfo> allDocumentInformationData, ref Level newUpperLimit, ref Element upperElement)
        {
            try
            {
                // E.g. an upper limit at elevation 12.0 gives a probe at Z 11.5, inside whatever
                // occupies the storey just beneath that level.
                XYZ topPoint = new XYZ(placePoint.X, placePoint.Y, newUpperLimit.Elevation - 0.5);

                SpatialElement extractedSpatialElemet = null;
                // The placed element's phase is passed to both lookups.
                Phase phase = PhaseUtils.GetPhase(spatialElement);

                
                foreach (Document doc in allDocs)
                {
                    if (doc != null)
                    {
                        bool isLink = DocumentUtils.IsDocumentLinked(doc, document);
                        // A room looks for rooms and anything else looks for spaces.
                        if (spatialElement is Room)
                        {
                            Room x = SpatialElementUtils.GetRoomAtPointWithPhasePriority(topPoint, doc, phase, isLink);
                            if (x != null)
                            {
                                extractedSpatialElemet = x;
                            }
                        }
                        else
                        {
                            Autodesk.Revit.DB.Mechanical.Space x = SpatialElementUtils.GetSpaceAtPointWithPhasePriority(topPoint, doc, phase, isLink);
                            if (x != null)
                            {
                                extractedSpatialElemet = x;
                            }
                        }

                        if (extractedSpatialElemet != null)
                        {
                            // Stops at the first document with a hit, unlike the room search in
                            // InsertSpace, which keeps the last one.
                            break;
                        }
                    }
                }

                if (extractedSpatialElemet != null)
                {
                    // Both the same category and a different id are required, so the placed
                    // element can never limit itself.
                    if (extractedSpatialElemet.Category.Id.IntOrLong() == spatialElement.Category.Id.IntOrLong())
                    {
                        

                        if (extractedSpatialElemet.Id.IntOrLong() != spatialElement.Id.IntOrLong())
                        {
                            CheckIfPlacedSpatialElementUpperLimitMustBeChanged(document, spatialElement, extractedSpatialElemet, ref newUpperLimit, ref upperElement);
                        }
                    }
                }
            }
            catch{}
        }

        /// <summary>
        /// Lowers newUpperLimit to the host level matching the found element's level. This happens
        /// only when that level is not the placed element's own level and lies below the current
        /// limit, e.g. limit 12.0, found space on 9.0 and placed space on 0.0 give a new limit of
        /// 9.0. upperElement is then cleared so the element that set the old limit no longer
        /// supplies a top offset. Exceptions are swallowed and leave the values unchanged.
        /// </summary>
        private static void CheckIfPlacedSpatialElementUpperLimitMustBeChanged(Document document, SpatialElement spatialElement, SpatialElement extractedSpatialElemet, ref Level newUpperLimit, ref Element upperElement)
        {
            try
            {
                if (LevelUtils.Level(extractedSpatialElemet) != null)
                {
                    // Maps the found element's level to a host level by its elevation, since the
                    // element may come from a linked document.
                    Level nearestLevelByRoom = LevelUtils.GetLevelByElevationOrNearest(LevelUtils.Level(extractedSpatialElemet).Elevation, false, document);
                    if (nearestLevelByRoom != null)
                    {
                        // A matching level that is the placed element's own level means both share
                        // a storey, and it gives no lower limit.
                        if (nearestLevelByRoom.Id.IntOrLong() != spatialElement.LevelId.IntOrLong())
                        {
                            // Only a strictly lower level can replace the limit, so the limit can
                            // only move down.
                            if (nearestLevelByRoom.Elevation < newUpperLimit.Elevation)
                            {
                                newUpperLimit = nearestLevelByRoom;
                                upperElement = null;
                            }
                        }
                    }
                }
            }
            catch{}
        }

        /// <summary>
        /// Place room by direct selection
        /// </summary>
        /// <param name="uiApp">Revit application</param>
        /// <param name="placePoint">point where is placed room insert manipulator handle</param>
        /// <param name="newRoom">placed room</param>
        /// <returns></returns>
        public static bool InsertRoom(UIApplication uiApp, XYZ placePoint, ref Room newRoom,ref bool goToLevel, bool disableGoToAndSetBy, Phase phaseForCreation)
        {
            // The room workflow reads its own XML file; unlike InsertSpace it has no outer try, so
            // exceptions outside the inner blocks reach the caller.
            RoomSpaceConfigurationMembers configuration = CommonFunctions.DeserializeConfigurationFile("RoomPlacementConfiguration.xml");
            if (configuration != null)
            {
                #region Gain visibility feature
                // Forces room and space visibility; a failure here does not stop placement.
                try
                {
                    ViewUtils.SetFullVisibilityForRoomsAndSpacesCategory(uiApp);
                }
                catch{}
                #endregion

                //insert room
                Level insertionLevel = uiApp.ActiveUIDocument.ActiveView.GenLevel;
                // The room is always created first on the active view's level at the click's XY,
                // then moved if probing finds a better level.
                UV uv = new UV(placePoint.X, placePoint.Y);
                Room placedRoom = null;

                placedRoom = uiApp.ActiveUIDocument.Document.Create.NewRoom(insertionLevel, uv);

                // Regenerates before the phase is set and the boundary is read.
                uiApp.ActiveUIDocument.Document.Regenerate();

                // The phase is applied after creation through the room's phase parameter rather
                // than through a creation overload.
                if (phaseForCreation != null)
                {
                    ParameterUtilsAc.SetParameterValue(placedRoom, BuiltInParameter.ROOM_PHASE_ID, phaseForCreation.Id);
                }

                // A room without a boundary is deleted inside the check, and false is returned at
                // the end.
                if (CheckIfSpatialElementHasBoundary(placedRoom, uiApp))
                {
                    //nth,nth+1,nth+2
                    BoundingBoxXYZ bbox = placedRoom.get_BoundingBox(null);
                    // The probes are centred on this bounding box; without one the method returns
                    // false.
                    if (bbox != null)
                    {
                        // Link entries first, then the host with a null link instance.
                        List<DocumentInfo> allDocumentInformationData = GetAllDocumentsInformation(uiApp.ActiveUIDocument.Document);
                        // Unlike InsertSpace, a null or empty allDocs is not replaced by the host
                        // here. The floor probes iterate allDocumentInformationData, so only the
                        // top-element check reads this list.
                        List<Document> allDocs = DocumentUtils.GetAllDocuments(uiApp.ActiveUIDocument.Document);

                        //nadjemo etazu gde je upao
                        #region nadjemo etazu 
                        double half = GetHalfOfDefaulHeigth(configuration);
                        Element placementElement = null;
                        bool cancelInsert = false;
                        // Same base-level search as for spaces; placedRoom is passed so any
                        // message names a room.
                        Level newPlacementLevel = GetNewPlacementLevel(uiApp, placePoint, bbox, half, insertionLevel, allDocumentInformationData, allDocs, ref placementElement, ref cancelInsert, placedRoom);

                        // On cancel the room is deleted; the message was already shown by
                        // GetNewPlacementLevel.
                        if (cancelInsert)
                        {
                            //delete placed space
                            if (placedRoom != null)
                            {
                                try
                                {
                                    DocumentUtils.DeleteElement(uiApp.ActiveUIDocument.Document, placedRoom);
                                }
                                catch{}
                            }

                            return false;
                        }
                        #endregion

                        //looking for upper limit
                        Element upperElement = null;
                        // Nearest element above with a higher level; placementElement is excluded
                        // so the floor under the room is not its ceiling.
                        Level newUpperLimit = LookForUpperLimit(uiApp, insertionLevel, placePoint, bbox, half, allDocs, allDocumentInformationData, placementElement, ref upperElement, ref cancelInsert);
                        // An element above lies in a link whose level is missing in the host, so
                        // the user is told and the room removed.
                        if (cancelInsert)
                        {
                            string linkedElement = Ac.Mui.Localization.GetString("globalCaptionRoom");
                            MessageBox.Show(string.Format(Ac.Mui.Localization.GetString("messageLinkedElementNoLevelInCurrent"), linkedElement), CurrentComponent.Component.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            //delete placed space
                            if (placedRoom != null)
                            {
                                try
                                {
                                    DocumentUtils.DeleteElement(uiApp.ActiveUIDocument.Document, placedRoom);
                                }
                                catch{}
                            }

                            return false;
                        }

                        //replacing room if level is not the current one
                        if (placementElement != null && newPlacementLevel != null && newPlacementLevel.Id.IntOrLong() != insertionLevel.Id.IntOrLong())
                        {
                            // Moves the room to the found level by delete and recreate at the same
                            // XY; null means the move failed and the error was shown.
                            placedRoom = ReplaceRoomWithNewPlacementLevel(uiApp, uv, placedRoom, newPlacementLevel);
                            if (placedRoom == null)
                            {
                                return false;
                            }

                            // Later height calculations start from the new level.
                            insertionLevel = newPlacementLevel;
                        }

                        //not found upper limit level
                        #region new level
                        if (newUpperLimit == null)
                        {
                            // Target height for a new upper limit, e.g. 9 + 0.5 − 0 = 9.5 above
                            // the insertion level.
                            double defaultHeight = configuration.DefaultHeight + configuration.LimitOffset - configuration.BaseOffset;

                            // Asks for a level near the insertion elevation plus that height.
                            newUpperLimit = LevelUtils.GetNearestLevel(insertionLevel.Elevation, defaultHeight, uiApp.ActiveUIDocument.Document);
                            if (newUpperLimit != null)
                            {
                                // A level off the target by more than 0.0001 sends the user to the
                                // configuration dialog; an exact match is used directly.
                                if (System.Math.Abs(newUpperLimit.Elevation - insertionLevel.Elevation - defaultHeight) > 0.0001)
                                {
                                    Level newInsertionLevel = null;
                                    // Cancel deletes the room. OK may also change the insertion
                                    // level and resets the configuration's offsets and height in
                                    // place before the assignment below.
                                    if (!ConfigurationFormInvoke(true, uiApp, insertionLevel, ref newUpperLimit, ref newInsertionLevel, configuration, Ac.Mui.Localization.GetString("commandRoomPlacementConfiguration"), "RoomPlacementConfiguration.xml", ref goToLevel, disableGoToAndSetBy))
                                    {
                                        //delete placed room
                                        if (placedRoom != null)
                                        {
                                            try
                                            {
                                                DocumentUtils.DeleteElement(uiApp.ActiveUIDocument.Document, placedRoom);
                                            }
                                            catch{}
                                        }
                                        placedRoom = null;

                                        return false;
                                    }

                                    // A level picked in the dialog that differs from the current
                                    // one rebuilds the room there.
                                    if (newInsertionLevel != null)
                                    {
                                        //changed level from form so delete room and insert new one on changed level
                                        placementElement = null;
                                        // placementElement was cleared first, so no floor offset
                                        // is applied to the base of the rebuilt room.
                                        placedRoom = ReplaceRoomWithNewPlacementLevel(uiApp, uv, placedRoom, newInsertionLevel);
                                        if (placedRoom == null)
                                        {
                                            return false;
                                        }

                                        insertionLevel = newInsertionLevel;
                                    }
                                }
                            }
                        }
                        #endregion
                        //end not found upper limit level
                        if (newUpperLimit != null)
                        {
                            // Lowers the upper limit if another room sits just below it on a
                            // different, lower level.
                            CheckIfThereIsSpatialElementAtTop(placedRoom, uiApp.ActiveUIDocument.Document, placePoint, allDocs, allDocumentInformationData, ref newUpperLimit, ref upperElement);
                        }
                        #region assign upper limit and offsets
                        // Writes the upper limit and offsets, letting element parameters override
                        // the configured values.
                        AssignUpperLevelAndOffsetsForPlacedSpatialElement(uiApp, configuration, placedRoom, placementElement, upperElement, newUpperLimit);
                        #endregion

                        //return placed space
                        newRoom = placedRoom;
                        // Success: newRoom now carries the placed room.
                        return true;
                    }
                    // Reached when the room had no bounding box.
                    return false;
                }
                // Reached when the room had no boundary; the check has already deleted it.
                return false;
            }
            else
            {
                // The configuration file could not be read.
                MessageBox.Show(string.Format(Ac.Mui.Localization.GetString("messageConfigurationFileOpenFail"), "Rooms"), ConfigAppDomain.GetComponentName(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Shows the placement configuration dialog in a loop until it is closed with OK or with
        /// neither OK nor Yes. OK copies the chosen upper limit back, zeroes the configuration's
        /// offsets, sets its height and returns true. Yes starts an element pick in the model; the
        /// picked element's level becomes the insertion level and, when it differs from the
        /// dialog's, is returned in newInsertionLevel, after which a fresh dialog is shown. Any
        /// other result returns false.
        /// </summary>
        public static bool ConfigurationFormInvoke(bool disableLevelSelection, UIApplication uiApp, Level insertionLevel, ref Level upperLimit, ref Level newInsertionLevel, RoomSpaceConfigurationMembers configuration, string configurationFormName, string configurationFile, ref bool goToLevel, bool disableGoToAndSet)
        {
            ConfigurationPlaceRoomSpaceForm form;
             while (true)
            {
                // A new form is built on each pass because the previous one was closed.
                form = new ConfigurationPlaceRoomSpaceForm(uiApp, configurationFormName, configurationFile,false, true);
                // Rows 2 and 3 of the form are hidden, as are the select-by-element button and the
                // go-to-view controls.
                List<int> listOfRowToHide = new List<int> { 2, 3 };
                form.HideRows = true;
                form.RowIndexesForHide = listOfRowToHide;
                form.buttonSelectInsertionLimitByElement.Visible = false;
                form.checkBoxGotoViewbyLevel.Visible = false;
                form.tableLayoutPanelGotoSetBy.Visible = false;
                // The form starts from the current insertion level and the configured offsets;
                // after a Yes pass insertionLevel already holds the picked level.
                form.InsertionLevel = insertionLevel;
                form.BaseOffset = configuration.BaseOffset;
                form.LimitOffset = configuration.LimitOffset;

                DialogResult dialogResult = form.ShowDialog();

                // OK accepts the dialog's values.
                if (dialogResult == DialogResult.OK)
                {
                    // insertionLevel is a value parameter, so this assignment only matters inside
                    // this method; callers learn of a level change through newInsertionLevel
                    // alone.
                    insertionLevel = form.InsertionLevel;
                    // The caller's upper limit becomes whatever the dialog holds, which may differ
                    // from the level proposed before.
                    upperLimit = form.UpperLimit;

                    // The shared configuration is changed in place: both offsets become zero and
                    // the height is taken from the form's _defaultH through
                    // Document_Length_DUT_ToApi. The later assignment step therefore writes zero
                    // offsets unless element parameters override them.
                    configuration.LimitOffset  = 0;
                    configuration.BaseOffset = 0;
                    configuration.DefaultHeight = form._defaultH.Document_Length_DUT_ToApi(uiApp.ActiveUIDocument.Document);

                    #region Gain visibility feature
                    // Not wrapped in try, so a failure here escapes to the caller.
                    ViewUtils.SetFullVisibilityForRoomsAndSpacesCategory(uiApp);
                    #endregion
                    // Copies the form's go-to-level choice back through the ref flag.
                    goToLevel = form.GoToLevelView;

                    #region  In OK press also close window
                    form.Close();
                    #endregion
                    return true;
                }
                else if (dialogResult == DialogResult.Yes)
                {
                    // Element picking runs through a UIDocument for the active document.
                    Autodesk.Revit.DB.Document document = uiApp.ActiveUIDocument.Document;
                    UIDocument uiDocument = new UIDocument(document);
                    try
                    {
                        Reference reference = null;
                        Level levelHost;
                        // Keeps asking for a pick until the element has a level, showing a message
                        // after each pick without one. Cancelling a pick throws, and the catch
                        // below closes the form, after which the loop shows the dialog again.
                        while (true)
                        {
                            reference = null;
                            reference = uiDocument.Selection.PickObject(ObjectType.Element);

                            levelHost = LevelUtils.GetLevel(document.GetElement(reference));

                            if (levelHost != null)
                            {
                                break;
                            }
                            else
                            {
                                MessageBox.Show(Ac.Mui.Localization.GetString("messageNoLevel"),ConfigAppDomain.GetComponentName(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                      
                        }
                      
                        // Only a level that differs from the one shown in the form is reported
                        // back, e.g. picking a wall on the same level leaves newInsertionLevel
                        // null.
                        if (form.InsertionLevel.Id.IntOrLong() != levelHost.Id.IntOrLong())
                        {
                            newInsertionLevel = levelHost;
                        }

                        form.InsertionLevel = levelHost;
                        // The local insertionLevel feeds the form built on the next pass.
                        insertionLevel = levelHost;

                        // Closing here lets the loop open a fresh dialog with the picked level.
                        form.Close();
                    }
                    catch
                    {
                        form.Close();
                    }
                }
                else
                {
                    // Any other result, such as a cancel, leaves the loop and returns false.
                    break;
                }
            }
            form.Close();
            return false;
        }

        /// <summary>
        /// Writes the final limits to a room in a fixed order where later steps override earlier
        /// ones. First the upper limit, if Revit accepts it. Then the limit offset: the configured
        /// DefaultHeight when no upper limit took, otherwise the configured LimitOffset. Then the
        /// configured BaseOffset. Then the top offset or height-above-level of upperElement as the
        /// limit offset, and last the same parameter of placementElement as the base offset. Roofs
        /// supply no parameters. An unexpected exception shows the configuration error message.
        /// </summary>
        private static void AssignUpperLevelAndOffsetsForPlacedSpatialElement(UIApplication uiApp, RoomSpaceConfigurationMembers configuration, Room placedRoom, Element placementElement, Element upperElement, Level newUpperLimit)
        {
            try
            {
                // uplr records whether the upper limit was actually accepted, since setting it can
                // throw.
                bool uplr = false;
                if (newUpperLimit != null)
                {
                    #region upper limit assign
                    try
                    {
                        placedRoom.UpperLimit = newUpperLimit;
                        uplr = true;
                    }
                    catch { }
                    #endregion
                }

                // With no upper limit the limit offset is measured from the room's own level, e.g.
                // DefaultHeight 10 makes the room 10 tall.
                if (!uplr)
                {
                    placedRoom.LimitOffset = configuration.DefaultHeight;
                }

                try
                {
                    // With an upper limit in place, the configured offset is measured from that
                    // limit instead.
                    if (uplr)
                    {
                        double offt = configuration.LimitOffset;
                        placedRoom.LimitOffset = offt;
                    }
                    
                }
                catch{}


                try
                {
                    // The configured base offset applies unless the placement element supplies one
                    // below.
                    double offb = configuration.BaseOffset;
                    placedRoom.BaseOffset = offb;
                }
                catch{}


                //get offsets top
                if (upperElement != null && !(upperElement is RoofBase))
                {
                    // Reads a wall's top offset first and falls back to a floor's height above its
                    // level, e.g. a slab 0.5 above its level gives a limit offset of 0.5.
                    try
                    {
                        Parameter param = ParameterUtilsAc.GetParameter(upperElement, BuiltInParameter.WALL_TOP_OFFSET);
                        if (param == null)
                        {
                            param = ParameterUtilsAc.GetParameter(upperElement, BuiltInParameter.FLOOR_HEIGHTABOVELEVEL_PARAM);
                        }

                        if (param != null)
                        {
                            double topOffset= param.AsDouble();
                            placedRoom.LimitOffset = topOffset;
                        }

                    }
                    catch{}
                }

                //get offsets bottom
                if (placementElement != null && !(placementElement is RoofBase))
                {
                    // The same parameter lookup on the element under the room sets the base
                    // offset, overriding the configured value.
                    try
                    {
                        Parameter param = ParameterUtilsAc.GetParameter(placementElement, BuiltInParameter.WALL_TOP_OFFSET);
                        if (param == null)
                        {
                            param = ParameterUtilsAc.GetParameter(placementElement, BuiltInParameter.FLOOR_HEIGHTABOVELEVEL_PARAM);
                        }

                        if (param != null)
                        {
                            double bottomOffset = param.AsDouble();
                            placedRoom.BaseOffset = bottomOffset;
                        }
                    }
                    catch{}
                }


                // Refreshes the view and then regenerates so the new limits take effect.
                uiApp.ActiveUIDocument.RefreshActiveView();
                uiApp.ActiveUIDocument.Document.Regenerate();
            }
            catch (Exception)
            {
                // Any unexpected failure in the steps above ends in this message instead of an
                // exception.
                MessageBox.Show(string.Format(Ac.Mui.Localization.GetString("messageConfigurationFileOpenFail"), "Rooms"), ConfigAppDomain.GetComponentName(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Same sequence as the room overload, applied to a space: upper limit, limit offset from
        /// DefaultHeight or LimitOffset, configured base offset, then element parameters overriding
        /// the top and base offsets.
        /// </summary>
        private static void AssignUpperLevelAndOffsetsForPlacedSpatialElement(UIApplication uiApp, RoomSpaceConfigurationMembers configuration, Autodesk.Revit.DB.Mechanical.Space placedSpace, Element placementElement, Element upperElement, Level newUpperLimit)
        {
            try
            {
                // True only once the space accepts the upper limit.
                bool uplr = false;
                if (newUpperLimit != null)
                {
                    #region upper limit assign
                    try
                    {
                        placedSpace.UpperLimit = newUpperLimit;
                        uplr = true;
                    }
                    catch { }
                    #endregion
                }

                // No upper limit: the limit offset gives the whole height above the space's level.
                if (!uplr)
                {
                    placedSpace.LimitOffset = configuration.DefaultHeight;
                }

                try
                {
                    if (uplr)
                    {
                        double offt = configuration.LimitOffset;
                        placedSpace.LimitOffset = offt;
                    }

                }
                catch{}


                try
                {
                    // Configured base offset, possibly replaced by the placement element's
                    // parameter below.
                    double offb = configuration.BaseOffset;
                    placedSpace.BaseOffset = offb;
                }
                catch{}


                //get offsets top
                if (upperElement != null && !(upperElement is RoofBase))
                {
                    try
                    {
                        // Wall top offset first, then a floor's height above level, becomes the
                        // space's limit offset.
                        Parameter param = ParameterUtilsAc.GetParameter(upperElement, BuiltInParameter.WALL_TOP_OFFSET);
                        if (param == null)
                        {
                            param = ParameterUtilsAc.GetParameter(upperElement, BuiltInParameter.FLOOR_HEIGHTABOVELEVEL_PARAM);
                        }

                        if (param != null)
                        {
                            double topOffset = param.AsDouble();
                            placedSpace.LimitOffset = topOffset;
                        }

                    }
                    catch{}
                }

                //get offsets bottom
                if (placementElement != null && !(placementElement is RoofBase))
                {
                    try
                    {
                        // The element under the space supplies the base offset in the same way.
                        Parameter param = ParameterUtilsAc.GetParameter(placementElement, BuiltInParameter.WALL_TOP_OFFSET);
                        if (param == null)
                        {
                            param = ParameterUtilsAc.GetParameter(placementElement, BuiltInParameter.FLOOR_HEIGHTABOVELEVEL_PARAM);
                        }

                        if (param != null)
                        {
                            double bottomOffset = param.AsDouble();
                            placedSpace.BaseOffset = bottomOffset;
                        }
                    }
                    catch{}
                }


                // Refreshes and regenerates so the changes show.
                uiApp.ActiveUIDocument.RefreshActiveView();
                uiApp.ActiveUIDocument.Document.Regenerate();
            }
            catch (Exception)
            {
                // Reports any failure in the assignment steps.
                MessageBox.Show(string.Format(Ac.Mui.Localization.GetString("messageConfigurationFileOpenFail"), "Sapces"), ConfigAppDomain.GetComponentName(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Moves a room to another level by deleting it and creating a new one at the same XY on
        /// newPlacementLevel, then regenerating. Any failure, including in the delete, shows the
        /// exception text and returns null, which the callers treat as a failed placement.
        /// </summary>
        private static Room ReplaceRoomWithNewPlacementLevel(UIApplication uiApp, UV uv, Room placedRoom, Level newPlacementLevel)
        {
            try
            {
                if (placedRoom != null)
                {
                    DocumentUtils.DeleteElement(uiApp.ActiveUIDocument.Document, placedRoom);
                }
                placedRoom = null;

                // The new room is created without a phase argument.
                placedRoom = uiApp.ActiveUIDocument.Document.Create.NewRoom(newPlacementLevel, uv);

                uiApp.ActiveUIDocument.Document.Regenerate();

                return placedRoom;
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message, ConfigAppDomain.GetComponentName(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
        }

        /// <summary>
        /// Moves a space to another level by delete and recreate at the same XY, regenerating
        /// afterwards; a failure shows the error and returns null so the callers give up.
        /// </summary>
        private static Autodesk.Revit.DB.Mechanical.Space ReplaceSpaceWithNewPlacementLevel(UIApplication uiApp, UV uv, Autodesk.Revit.DB.Mechanical.Space palcedSpace, Level newPlacementLevel)
        {
            try
            {
                if (palcedSpace != null)
                {
                    DocumentUtils.DeleteElement(uiApp.ActiveUIDocument.Document, palcedSpace);
                }
                palcedSpace = null;

                // The replacement space uses the phase-less overload.
                palcedSpace = uiApp.ActiveUIDocument.Document.Create.NewSpace(newPlacementLevel, uv);

                uiApp.ActiveUIDocument.Document.Regenerate();
                return palcedSpace;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, ConfigAppDomain.GetComponentName(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
        }

        /// <summary>
        /// Finds the nearest level above currentLevel that has a floor, roof, ceiling or foundation
        /// directly over the element. It searches a 2 by 2 column around the bounding box centre
        /// from the click height up 100 units and keeps elements cut by the vertical line through
        /// that centre, skipping lowerElement. Each element's level is mapped to a host level by
        /// elevation, and the smallest positive rise wins, e.g. candidates at 12.0 and 24.0 above a
        /// level at 0.0 give 12.0. upperElement returns the chosen element, and any exception
        /// returns null.
        /// </summary>
        public static Level LookForUpperLimit(UIApplication uiApp, Level currentLevel, XYZ placePoint, BoundingBoxXYZ bBox, double half, List<Document> allDocs, List<DocumentInfo> allDocumentInformationData, Element lowerElement, ref Element upperElement, ref bool cancelInsert)
        {
            Level newUpperLimit = null;
            try
            {
                if (bBox != null)
                {
                    // Horizontal centre of the element; its Z is not used.
                    XYZ bboxCen = (0.5) * (bBox.Min + bBox.Max);

                    // The box spans ±1 in X and Y around the centre and from the click height to
                    // 100 above it; half is not used here.
                    XYZ min = new XYZ(bboxCen.X - 1, bboxCen.Y - 1, placePoint.Z);
                    XYZ max = new XYZ(bboxCen.X + 1, bboxCen.Y + 1, placePoint.Z + 100);

                    // The vertical test segment runs upward from the click height through the same
                    // 100 units.
                    XYZ p1 = new XYZ(bboxCen.X, bboxCen.Y, placePoint.Z);
                    XYZ p2 = new XYZ(bboxCen.X, bboxCen.Y, placePoint.Z + 100);

                    List<Element> placementElements = new List<Element>();

                    GetElementsForPlacement(uiApp, allDocs, allDocumentInformationData, p1, p2, min, max, placementElements);

                    //finding nearest level
                    if (placementElements != null && placementElements.Count > 0 && currentLevel != null)
                    {
                        // Starting at MaxValue lets the first level above be accepted.
                        double dist = double.MaxValue;
                        foreach (Element elem in placementElements)
                        {
                            if (elem != null)
                            {
                                if (lowerElement != null)
                                {
                                    // The element that set the base level is skipped so it cannot
                                    // also act as the ceiling.
                                    if (elem.Id.IntOrLong() == lowerElement.Id.IntOrLong())
                                    {
                                        continue;
                                    }
                                }
                              
                                try
                                {
                                    Level elementLevel = LevelUtils.GetLevel(elem);
                                    if (elementLevel != null)
                                    {
                                        // Maps the element's level, possibly from a link, to a
                                        // host level by its elevation.
                                        elementLevel = LevelUtils.GetLevelByElevationOrNearest(elementLevel.Elevation, false, uiApp.ActiveUIDocument.Document);
                                        if (elementLevel != null)
                                        {
                                            // Only levels strictly above the current one count as
                                            // an upper limit.
                                            if (elementLevel.Elevation > currentLevel.Elevation)
                                            {
                                                double delta = 0;
                                                // If the active view has no GenLevel, delta stays 0,
                                                // so each candidate passes the near-zero test and
                                                // the last one above wins.
                                                if (uiApp.ActiveUIDocument.ActiveView.GenLevel != null)
                                                {
                                                    delta = elementLevel.Elevation - currentLevel.Elevation;
                                                }

                                                // A smaller rise replaces the pick, e.g. rises of 12
                                                // then 24 keep 12.
                                                if (delta < dist || (delta > (-0.0001) && delta < 0.0001))
                                                {
                                                    dist = delta;
                                                    newUpperLimit = elementLevel;
                                                    upperElement = elem;
                                                    // A later valid hit clears a cancel raised by an
                                                    // earlier element.
                                                    cancelInsert = false;
                                                }
                                            }
                                        }
                                        else
                                        {
                                                // The element's level has no host counterpart; this
                                                // cancels the insert only when the element comes
                                                // from a linked document.
                                                List<DocumentInfo> documents = DocumentInfo.GetLinkedDocumentEPP(allDocumentInformationData,elem);
                                                if (documents != null && documents.Count > 0)
                                                {
                                                    cancelInsert = true;
                                                }
                                            }
                                    }
                                }
                                catch { }
                            }
                        }
                    }
                }

                // Null when nothing suitable lies above.
                return newUpperLimit;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Chooses a base level in three tries: floor-like elements below the click, then
        /// floor-like elements just above it, then the level most doors around the element sit on.
        /// Each probe reports the deciding element through placementElement, and raises showMessage
        /// when a linked element has no matching host level. If that flag ends up set, the user is
        /// told, cancelInsert is set and null is returned even if a level was found.
        /// </summary>
        public static Level GetNewPlacementLevel(UIApplication uiApp, XYZ placePoint, BoundingBoxXYZ bBox, double half, Level currentLevel, List<DocumentInfo> allDocumentInformationData, List<Document> allDocs, ref Element placementElement, ref bool cancelInsert, SpatialElement currentElement)
        {
            Level newPlacementLevel = null;
            bool showMessage = false;
            // LookDownForLowerFloors always overwrites showMessage; the later probes can only
            // raise it.
            newPlacementLevel = LookDownForLowerFloors(uiApp, currentLevel, placePoint, bBox, half, allDocs, allDocumentInformationData, ref placementElement, ref showMessage);
            if (newPlacementLevel == null)
            {
                // Runs only when nothing was found below.
                newPlacementLevel = LookUpForLowerFloors(uiApp, currentLevel, placePoint, bBox, half, allDocs, allDocumentInformationData, ref placementElement, ref showMessage);
            }
            if (newPlacementLevel == null)
            {
                // The door fallback runs only when neither floor probe found a level.
                newPlacementLevel = GetPlacementLevelByFoundCategory(uiApp, bBox, allDocumentInformationData, ref placementElement, ref showMessage);
            }

            if (showMessage)
            {
                // The message names a room or a space to match the element being placed.
                string linkedElement = currentElement is Room ? Ac.Mui.Localization.GetString("globalCaptionRoom") : Ac.Mui.Localization.GetString("globalCaptionSpace");
                MessageBox.Show(string.Format(Ac.Mui.Localization.GetString("messageLinkedElementNoLevelInCurrent"), linkedElement), CurrentComponent.Component.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                cancelInsert = true;
                newPlacementLevel = null;
            }

            return newPlacementLevel;
        }

        /// <summary>
        /// Falls back to doors. In each document it collects door instances whose boxes meet the
        /// element's bounding box, maps each door's level to a host level and counts the doors per
        /// level. The level with the most doors wins, with placementElement set to the first door
        /// counted on it, e.g. doors on L1, L1, L2 give L1. The count restarts for each document,
        /// so a later document with doors replaces an earlier result; the host is last in the list
        /// from GetAllDocumentsInformation. Any exception returns null.
        /// </summary>
        public static Level GetPlacementLevelByFoundCategory(UIApplication uiApp, BoundingBoxXYZ bBox, List<DocumentInfo> allDocs, ref Element placementElement, ref bool showMessage)
        {
            try
            {
                Level placedRoomLevel = null;
                bool cannotFindLevel = false;

                foreach (DocumentInfo t in allDocs)
                {
                    if (t.Doc != null)
                    {
                        //nth,nth+1
                        Autodesk.Revit.DB.Outline outline = new Autodesk.Revit.DB.Outline(bBox.Min, bBox.Max);
                        // For a link, the box corners are carried into the link's coordinates with
                        // the inverse of its transform, and per-axis min and max are taken again
                        // because transformed corners need not stay ordered, e.g. a 180° rotation
                        // swaps them.
                        if (t.LinkDocInst != null)
                        {
                            XYZ bboxMinInRealLevel = t.LinkDocInst.GetTransform().Inverse.OfPoint(bBox.Min);
                            XYZ bboxMaxInRealLevel = t.LinkDocInst.GetTransform().Inverse.OfPoint(bBox.Max);

                            outline = new Autodesk.Revit.DB.Outline(
                                new XYZ(System.Math.Min(bboxMinInRealLevel.X, bboxMaxInRealLevel.X), System.Math.Min(bboxMinInRealLevel.Y, bboxMaxInRealLevel.Y), System.Math.Min(bboxMinInRealLevel.Z, bboxMaxInRealLevel.Z)),
                                new XYZ(System.Math.Max(bboxMinInRealLevel.X, bboxMaxInRealLevel.X), System.Math.Max(bboxMinInRealLevel.Y, bboxMaxInRealLevel.Y), System.Math.Max(bboxMinInRealLevel.Z, bboxMaxInRealLevel.Z)));
                        }

                        // Coarse bounding-box intersection only; no exact geometry test is made
                        // for doors.
                        BoundingBoxIntersectsFilter bbfilter = new BoundingBoxIntersectsFilter(outline);

                        // Only placed, view-independent instances are collected, so types and
                        // view-specific annotation are left out.
                        IList<Element> allElements = new FilteredElementCollector(t.Doc).WherePasses(bbfilter)
                            .WhereElementIsNotElementType()
                            .WhereElementIsViewIndependent()
                            .ToElements();

                        List<Element> placementElements = new List<Element>();
                        foreach (var element in allElements)
                        {
                            // Keeps only elements in the door category.
                            if (element != null && (element.Category != null) && (element.Category.Id.IntOrLong() == (long)BuiltInCategory.OST_Doors))
                            {
                                placementElements.Add(element);
                            }
                        }

                        //finding nearest level
                        if (placementElements != null && placementElements.Count > 0)
                        {
                            // Three maps keyed by host level id: the level itself, the first door
                            // found on it, and the number of doors on it.
                            Dictionary<long, Level> levelsByID = new Dictionary<long, Level>();
                            Dictionary<long, Element> levelByIDelement = new Dictionary<long, Element>();
                            Dictionary<long, int> levelCounter = new Dictionary<long, int>();
                            for (int i=0; i<placementElements.Count; i++) 
                            {
                                if (placementElements[i] != null)
                                {
                                    Level elementLevel = LevelUtils.GetLevel(placementElements[i]);
                                    if (elementLevel != null && elementLevel.Id != null )
                                    {
                                        elementLevel = LevelUtils.GetLevelByElevationOrNearest(elementLevel.Elevation, false, uiApp.ActiveUIDocument.Document);
                                        // The first door on a level creates its entries with a
                                        // count of 1.
                                        if (elementLevel != null && !levelsByID.ContainsKey(elementLevel.Id.IntOrLong()))
                                        {
                                            levelsByID.Add(elementLevel.Id.IntOrLong(), elementLevel);
                                            levelCounter.Add(elementLevel.Id.IntOrLong(), 1);
                                            levelByIDelement.Add(elementLevel.Id.IntOrLong(), placementElements[i]);
                                        }
                                        else if(elementLevel != null)
                                        {
                                            // Further doors on the same level only raise its
                                            // count.
                                            levelCounter[elementLevel.Id.IntOrLong()] += 1;
                                        }
                                        else
                                        {
                                            // A door whose level cannot be matched to a host level
                                            // flags the problem only when it comes from a linked
                                            // document.
                                            try
                                            {
                                                List<DocumentInfo> documents = DocumentInfo.GetLinkedDocumentEPP(allDocs, placementElements[i]);
                                                if (documents != null && documents.Count > 0)
                                                {
                                                    cannotFindLevel = true;
                                                }
                                            }
                                            catch { }
                                        }

                                    }
                                }
                                
                            }

                            // Only a strictly larger count replaces the pick, so on a tie the
                            // level enumerated first stays.
                            int maxCounter = 0;
                            foreach (var variable in levelCounter)
                            {
                                if (variable.Value > maxCounter)
                                {
                                    maxCounter = variable.Value;
                                    placedRoomLevel = levelsByID[variable.Key];
                                    placementElement = levelByIDelement[variable.Key];
                                    // A level found by counting clears any earlier no-level flag.
                                    cannotFindLevel = false;
                                }
                            }
                        }
                    }
                }

                // Raises showMessage only when a linked door had no host level and no door level
                // was found at all; an earlier true is never cleared.
                if (!showMessage)
                {
                    showMessage = cannotFindLevel && placedRoomLevel == null ? true : false;
                }

                return placedRoomLevel;

            }
            catch { return null; }
        }
        /// <summary>
        /// Same search as LookDownForLowerFloors but in the band from the click height up to half
        /// above it, with the test line running from 100 above the click down to it. It catches a
        /// floor-like element lying just above the click, e.g. half 5 and click Z 0 give a box from
        /// Z 0 to Z 5. Among hits the smallest value of currentLevel minus element level wins,
        /// which for levels above the current one means the highest. Any exception returns null.
        /// </summary>
        public static Level LookUpForLowerFloors(UIApplication uiApp, Level currentLevel, XYZ placePoint, BoundingBoxXYZ bBox, double half, List<Document> allDocs, List<DocumentInfo> allDocumentInformationData, ref Element placementElement, ref bool showMessage)
        {
            try
            {
                Level newPlacementLevel = null;

                    // Horizontal centre of the element's bounding box.
                    XYZ bboxCen = (0.5) * (bBox.Min + bBox.Max);

                    // The box spans ±1 around the centre, from the click height up by half.
                    XYZ min = new XYZ(bboxCen.X - 1, bboxCen.Y - 1, placePoint.Z);
                    XYZ max = new XYZ(bboxCen.X + 1, bboxCen.Y + 1, placePoint.Z + half);

                    // The test segment runs down from 100 above the click to the click height.
                    XYZ p1 = new XYZ(bboxCen.X, bboxCen.Y, placePoint.Z + 100);
                    XYZ p2 = new XYZ(bboxCen.X, bboxCen.Y,  placePoint.Z);

                    List<Element> placementElements = new List<Element>();

                    GetElementsForPlacement(uiApp, allDocs, allDocumentInformationData, p1, p2, min, max, placementElements);

                    bool cannotFindLevel = false;
                    //finding nearest level
                    if (placementElements != null && placementElements.Count > 0)
                    {
                        double dist = double.MaxValue;
                        foreach (Element elem in placementElements)
                        {
                            if (elem != null)
                            {
                                // Elements without a level are skipped.
                                Level elementLevel = LevelUtils.GetLevel(elem);
                                if (elementLevel != null)
                                {
                                    // Maps a possibly linked level to the host's level at that
                                    // elevation.
                                    elementLevel = LevelUtils.GetLevelByElevationOrNearest(elementLevel.Elevation, false, uiApp.ActiveUIDocument.Document);
                                    if (elementLevel != null)
                                    {
                                        double delta = 0;
                                        if (uiApp.ActiveUIDocument.ActiveView.GenLevel != null)
                                        {
                                            // Negative when the element's level lies above the
                                            // current one, so more negative values mean higher
                                            // levels.
                                            delta = currentLevel.Elevation - elementLevel.Elevation;
                                        }

                                        // A near-zero delta, an element on the current level,
                                        // replaces any earlier pick.
                                        if (delta < dist || (delta > (-0.0001) && delta < 0.0001))
                                        {
                                            dist = delta;
                                            newPlacementLevel = elementLevel;
                                            placementElement = elem;
                                            // A later level clears the no-level flag raised by an
                                            // earlier linked element.
                                            cannotFindLevel = false;
                                        }
                                    }
                                    else
                                    {
                                        // Only an element from a link raises the no-level flag.
                                        List<DocumentInfo> documents = DocumentInfo.GetLinkedDocumentEPP(allDocumentInformationData, elem);
                                        if (documents != null && documents.Count > 0)
                                        {
                                            cannotFindLevel = true;
                                        }
                                    }
                                }
                            }

                        }
                    }
                    // Only raises showMessage, so a flag set by the downward probe is kept.
                    if (!showMessage)
                    {
                        showMessage = cannotFindLevel && newPlacementLevel == null ? true : false;
                    }

                    return newPlacementLevel;
                }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Finds the base level from floor-like elements just below the click: a box ±1 around the
        /// bounding box centre from half below the click up to it, and a test line from 100 below
        /// up to the click, e.g. half 5 and click Z 0 give Z −5 to 0. Each hit's level is mapped to
        /// a host level; the smallest currentLevel minus element level wins, which among levels
        /// below means the nearest one. A near-zero difference replaces any earlier pick. Any
        /// exception returns null.
        /// </summary>
        public static Level LookDownForLowerFloors(UIApplication uiApp, Level currentLevel, XYZ placePoint, BoundingBoxXYZ bBox, double half, List<Document> allDocs, List<DocumentInfo> allDocumentInformationData, ref Element placementElement, ref bool showMessage)
        {
            try
            {
                Level newPlacementLevel = null;

                    // Horizontal centre of the element's bounding box.
                    XYZ bboxCen = (0.5) * (bBox.Min + bBox.Max);

                    // The box reaches half below the click and stops at the click height.
                    XYZ min = new XYZ(bboxCen.X - 1, bboxCen.Y - 1, placePoint.Z - half);
                    XYZ max = new XYZ(bboxCen.X + 1, bboxCen.Y + 1, placePoint.Z);

                    // The test segment starts 100 below the click and ends at it.
                    XYZ p1 = new XYZ(bboxCen.X, bboxCen.Y, placePoint.Z -100);
                    XYZ p2 = new XYZ(bboxCen.X, bboxCen.Y, placePoint.Z);

                    List<Element> placementElements = new List<Element>();

                    GetElementsForPlacement(uiApp, allDocs, allDocumentInformationData, p1, p2, min, max, placementElements);

                    bool cannotFindLevel = false;
                    //finding nearest level
                    if (placementElements != null && placementElements.Count > 0)
                    {
                        double dist = double.MaxValue;
                        foreach (Element elem in placementElements)
                        {
                            if (elem != null)
                            {
                                // Elements without a level are skipped.
                                Level elementLevel = LevelUtils.GetLevel(elem);
                                if (elementLevel != null)
                                {
                                    // Host level at the element level's elevation, or null if none
                                    // matches.
                                    elementLevel = LevelUtils.GetLevelByElevationOrNearest(elementLevel.Elevation, false, uiApp.ActiveUIDocument.Document);
                                    if (elementLevel != null)
                                    {
                                        double delta = 0;
                                        if (uiApp.ActiveUIDocument.ActiveView.GenLevel != null)
                                        {
                                            // E.g. current level at 10 with hits on levels at 0
                                            // and 7 gives deltas 10 and 3.
                                            delta = currentLevel.Elevation - elementLevel.Elevation;
                                        }

                                        // The smaller delta wins, so in that example the level at
                                        // 7 is chosen.
                                        if (delta < dist || (delta > (-0.0001) && delta < 0.0001))
                                        {
                                            dist = delta;
                                            newPlacementLevel = elementLevel;
                                            placementElement = elem;
                                            cannotFindLevel = false;
                                        }
                                    }
                                    else
                                    {
                                        // An unmatched level raises the flag only for an element
                                        // from a link.
                                        List<DocumentInfo> documents = DocumentInfo.GetLinkedDocumentEPP(allDocumentInformationData, elem);
                                        if (documents != null && documents.Count > 0)
                                        {
                                            cannotFindLevel = true;
                                        }
                                    }
                                }
                            }

                        }
                    }
                    // This first probe overwrites showMessage outright, so a value passed in has
                    // no effect.
                    showMessage = cannotFindLevel && newPlacementLevel == null ? true : false;

                    return newPlacementLevel;

            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Appends to placementElements every floor, roof, ceiling-or-floor or structural
        /// foundation that has a level, whose bounding box meets the min–max box, and that the
        /// p1–p2 segment actually intersects. Each entry of allDocumentInformationData is searched,
        /// and allDocs is not read. For a linked document the box is moved into link coordinates;
        /// for an element in links the segment is moved into each such link's coordinates before
        /// the intersection test. Duplicates are not removed.
        /// </summary>
        private static void GetElementsForPlacement(UIApplication uiApp, List<Document> allDocs, List<DocumentInfo> allDocumentInformationData, XYZ p1, XYZ p2, XYZ min, XYZ max, List<Element> placementElements)
        {
            foreach (var t in allDocumentInformationData)
            {
                if (t.Doc != null)
                {
                    // Segment in host coordinates, used for elements that belong to no link.
                    Line bound = LineUtils.NewLineBound(p1, p2);

                    // Copies of the box corners, replaced below when the document is a link.
                    XYZ p11 = new XYZ(min.X, min.Y, min.Z);
                    XYZ p21 = new XYZ(max.X, max.Y, max.Z);

                    if (t.LinkDocInst != null)
                    {
                        XYZ q11 = t.LinkDocInst.GetTransform().Inverse.OfPoint(p11);
                        XYZ q21 = t.LinkDocInst.GetTransform().Inverse.OfPoint(p21);
                        // Re-sorting per axis keeps the outline valid after the inverse transform,
                        // which may reorder the corners.
                        p11 = new XYZ(System.Math.Min(q11.X, q21.X), System.Math.Min(q11.Y, q21.Y), System.Math.Min(q11.Z, q21.Z));
                        p21 = new XYZ(System.Math.Max(q11.X, q21.X), System.Math.Max(q11.Y, q21.Y), System.Math.Max(q11.Z, q21.Z));
                    }

                    // Coarse filter by bounding box before the exact segment test.
                    var bbfilter = new BoundingBoxIntersectsFilter(new Autodesk.Revit.DB.Outline(p11, p21));

                    IList<Element> allElements = new FilteredElementCollector(t.Doc).WherePasses(bbfilter)
                        .WhereElementIsNotElementType()
                        .WhereElementIsViewIndependent()
                        .ToElements();

                    foreach (var variable in allElements)
                    {
                        if (variable != null)
                        {
                            // Floor-like elements only: floors, roofs, ceilings and floors, and
                            // structural foundations.
                            if (variable is Floor || variable is RoofBase || variable is CeilingAndFloor || (variable.Category != null && variable.Category.Id != null && variable.Category.Id.IntOrLong() == (long)BuiltInCategory.OST_StructuralFoundation))
                            {
                                // Elements without a level are skipped, since the callers need
                                // that level.
                                if (LevelUtils.Level(variable) != null)
                                {
                                    bool catchInter = false;

                                    // A non-empty result means the element sits in one or more
                                    // linked documents, so the segment is tested in each link's
                                    // coordinates.
                                    List<DocumentInfo> documents = DocumentInfo.GetLinkedDocumentEPP(allDocumentInformationData, variable);
                                    if (documents != null && documents.Count > 0)
                                    {
                                        foreach (var hostDoc in documents)
                                        {
                                            if (hostDoc != null && hostDoc.LinkDocInst != null)
                                            {
                                                try
                                                {
                                                    XYZ p12 = hostDoc.LinkDocInst.GetTransform().Inverse.OfPoint(p1);
                                                    XYZ p22 = hostDoc.LinkDocInst.GetTransform().Inverse.OfPoint(p2);

                                                    Line line = LineUtils.NewLineBound(p12, p22);
                                                    List<XYZ> intersection = IntersectionUtils.FindIntersectionsMethod(line, variable);
                                                    if (intersection != null && intersection.Count > 0)
                                                    {
                                                        // A hit in any one link instance is enough to keep
                                                        // the element.
                                                        catchInter = true;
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
                                            // Host elements are tested against the untransformed
                                            // segment.
                                            List<XYZ> intersection = IntersectionUtils.FindIntersectionsMethod(bound, variable);
                                            if (intersection != null && intersection.Count > 0)
                                            {
                                                catchInter = true;
                                            }
                                        }
                                        catch { }
                                    }

                                    if (catchInter)
                                    {
                                        // Only elements the segment really crosses are kept, not
                                        // those that merely share the box.
                                        placementElements.Add(variable);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Half of DefaultHeight sets the depth of the probe bands above and below the click, e.g.
        /// DefaultHeight 9 gives 4.5. A result under 0.0001, including a zero or negative height,
        /// or any exception falls back to the fixed value 6.56167979.
        /// </summary>
        private static double GetHalfOfDefaulHeigth(RoomSpaceConfigurationMembers configuration)
        {
            try
            {
                double half = (configuration.DefaultHeight/2);
                if (half < 0.0001)
                {
                    half = 6.56167979;
                }
                return half;
            }
            catch
            {
                return 6.56167979;
            }
        }

        /// <summary>
        /// Reads the element's boundary segments with default options. When none come back, the
        /// user is told which kind of element failed, the element is deleted, and false is
        /// returned. Callers therefore only need to return after a false result.
        /// </summary>
        public static bool CheckIfSpatialElementHasBoundary(SpatialElement spatialElement, UIApplication uiApp)
        {
            //nth
            SpatialElementBoundaryOptions boundaryOptions = new SpatialElementBoundaryOptions();
            // Get Room boundaries 
            IList<IList<Autodesk.Revit.DB.BoundarySegment>> bouSegments = spatialElement.GetBoundarySegments(boundaryOptions);
            // If there are no Boundaries, then Return 
            if (bouSegments == null || bouSegments.Count < 1)
            {
                // Rooms and spaces get different messages.
                if (spatialElement is Room)
                {
                    MessageBox.Show(Ac.Mui.Localization.GetString("messageNoBoundaryForRoom"), ConfigAppDomain.GetComponentName(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    MessageBox.Show(Ac.Mui.Localization.GetString("messageNoBoundaryForSpace"), ConfigAppDomain.GetComponentName(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

                #region brisanje elementa
                // Deletion failures are ignored; false is returned either way.
                if (spatialElement != null)
                {
                    try
                    {
                        DocumentUtils.DeleteElement(uiApp.ActiveUIDocument.Document, spatialElement);
                    }
                    catch{}
                }
                #endregion

                return false;
            }
            // Any loop at all counts as a boundary; segment contents are not checked.
            return true;

        }

        /// <summary>
        /// Builds the list the probes search: one entry per linked document with its link instance,
        /// from DocumentInfo.GetLinkedDocumentsInformation, then the host itself with a null
        /// instance, which the probes read as host coordinates. A failure while collecting links
        /// leaves only the host, and a null document gives null.
        /// </summary>
        public static List<DocumentInfo> GetAllDocumentsInformation(Document document)
        {
            List<DocumentInfo> allDocumentInformationData = null;
            if (document != null)
            {
                try
                {
                    // Link instances come from the host document, and their documents are resolved
                    // from them.
                    List<Element> linkInstances = DocumentUtils.GetLinkedDocumentsInstances(document);

                    allDocumentInformationData = DocumentInfo.GetLinkedDocumentsInformation(document, DocumentUtils.GetLinkedDocumentsFromLinkElements(linkInstances, document));
                }
                catch { }

                // An empty list still gets the host entry below.
                if (allDocumentInformationData == null)
                {
                    allDocumentInformationData = new List<DocumentInfo>();
                }

                // The host goes last, which matters in GetPlacementLevelByFoundCategory, where a
                // later document with doors overrides earlier ones.
                allDocumentInformationData.Add(new DocumentInfo(document, null));
            }
            return allDocumentInformationData;
        }


    }
}
