/*
 * Rebuilds every group of smart floors in the active Revit document whose recorded supports have
 * moved or been altered, and does it inside one transaction that the user commits or discards at
 * the end. EditSmartExecute reads optional width and length parameter names from a configuration
 * file and groups the existing smart floors by group name. It compares each group's four support
 * elements against their recorded geometry, wall type and wall width. When something differs, it
 * recomputes the floor distribution, deletes the group's floors in a sub-transaction and inserts
 * new ones. Before that, ExtractFloorsWithDifferentSupports records floors whose base or end
 * support was swapped, using CheckIfSupportChanged, and ApplyPreviuosDifferentSupports reapplies
 * those swaps to the rebuilt floors, matched by distance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System.Windows.Forms;
using AlvoNo.Utilities.Extensions;
using AlvoNo.Utilities;
using AppDomainUtils = AlvoNo.Utilities.AppDomainUtils;
using Autodesk.Revit.UI.Selection;
using AlvoNo.Revit.Extentions;
using AlvoNo.Revit.SmartFloors.FailureHandling;
using AlvoNo.ElementUtils;
using AlvoNo.ElementExtentions;
using AlvoNo.Revit.SmartFloors.Common;
using AlvoNo.Revit.SmartFloors.Functions;
using Application = Autodesk.Revit.Creation.Application;
using AlvoNo.Geometry;
using AlvoNo.Revit.UnitUtilities;
using AlvoNo.ProgressBar;
using Ac.Mui;

namespace AlvoNo.Revit.SmartFloors.ExternalCommands
{
    /// <summary>
    /// Holds only public static methods: EditSmartExecute is the entry point, and the other three
    /// are helpers it calls in a fixed order for each group: extract swapped supports, rebuild the
    /// group, then reapply the swaps.
    /// </summary>
    public class ExternalCommandUpdate 
    {
        /// <summary>
        /// Returns Cancelled when the user cancels the progress window or declines the final
        /// confirmation, and Succeeded in every other path, including when an exception is caught
        /// and reported. All model changes for all groups share the single transaction created
        /// here.
        /// </summary>
        public static Result EditSmartExecute(UIApplication uiApp, ref string message, ElementSet elements)
        {
            // One transaction spans every group, so the OK/Cancel dialog at the end can keep or
            // discard all rebuilt groups at once, and any cancel or exception path can roll back
            // everything done so far.
            Transaction transaction = new Transaction(uiApp.ActiveUIDocument.Document);
            FailureHandlingOptions options = transaction.GetFailureHandlingOptions();
            // Warnings and errors raised while the transaction runs or commits go to the
            // FailureHandling preprocessor. SetClearAfterRollback(true) asks Revit to clear the
            // recorded failures when the transaction is rolled back.
            options.SetFailuresPreprocessor(new FailureHandling.FailureHandling(uiApp));
            options.SetClearAfterRollback(true);
            transaction.SetFailureHandlingOptions(options);
            // Empty names mean no configured value. Later, an empty name makes the code fall back
            // to the name stored with the group's first floor.
            string widthParameterName = string.Empty;
            string lengthParameterName = string.Empty;
            WidthLengthParameterConfiguration widthLengthParameterConfiguration = new WidthLengthParameterConfiguration();
            try
            {
                // Any exception while reading or deserializing the configuration XML, such as a
                // missing or malformed file, is caught and turned into null, so both parameter
                // names stay empty rather than aborting the command.
                widthLengthParameterConfiguration = (WidthLengthParameterConfiguration)AppDomainUtils.ApplicationData.DeserializeXml(
                    widthLengthParameterConfiguration.GetType(), GlobalParameters.ParameterConfigurationFile);
            }
            catch
            {
                widthLengthParameterConfiguration = null;
            }
            if (widthLengthParameterConfiguration != null)
            {
                widthParameterName = widthLengthParameterConfiguration.widthParameterName;
                lengthParameterName = widthLengthParameterConfiguration.lengthParameterName;
            }
            // A newly constructed transaction is Uninitialized, so it is started here. Its name
            // comes from the component display name, which is the label Revit shows for the
            // change.
            if (transaction.GetStatus() == TransactionStatus.Uninitialized)
            {
                transaction.Start(AppDomainUtils.ConfigAppDomain.GetComponentDisplayName());
            }
            
            try
            {
                // uiDocument is used only to refresh the active view after old floors are deleted.
                // appCreation is handed to the swapped-support extraction.
                Document document = uiApp.ActiveUIDocument.Document;
                UIDocument uiDocument = new UIDocument(document);
                Application appCreation = document.Application.Create;
                // Extract all floors
                List<SmartFloor> existingFloors = GeneralSmartFloorFuctions.GetExistingSmartFloors(document);
                // With no smart floors (null or empty list), the else branch shows an information
                // message and commits the still-empty transaction so that it is properly ended.
                if (existingFloors != null && existingFloors.Count > 0)
                {
                    // The progress window runs in marquee (indeterminate) mode with a cancel
                    // button. The cancel flag is polled once at the start of each group and once
                    // more after the loop.
                    Progress.Show(Localization.GetString("messageBoxCaptionProcessingData"), true, false);
                    Progress.SetComment(Localization.GetString("messageUpdatingSlabs"));
                    Progress.ShowCancelButton();
                    Progress.ProgressMargue();
                    // The HashSet removes duplicates. For example, floors in groups "A", "A" and
                    // "B" give two groups to process. Groups are handled in the set's enumeration
                    // order.
                    HashSet<string> groupNames = new HashSet<string>();
                    foreach (var floor in existingFloors)
                    {
                        if (!groupNames.Contains(floor.floorGeneralInformation.groupName))
                        {
                            groupNames.Add(floor.floorGeneralInformation.groupName);
                        }
                    }
                    // Levels are keyed by name so that the level name reported for an existing
                    // floor can be resolved back to a Level. Dictionary.Add throws on a repeated
                    // key, so this relies on level names being unique within the document.
                    var listOfLevels = new FilteredElementCollector(document)
                        .OfClass(typeof(Level))
                            .ToElements();
                    Dictionary<string, Level> allLevels = new Dictionary<string, Level>();
                    foreach (var level in listOfLevels )
                    {
                        Level lev = level as Level;
                        allLevels.Add(lev.Name,lev);
                    }
                    // processedGroups keeps the number of groups found. totalNumberOfGroups starts
                    // at the same value and is decremented for every skipped group. For example, 5
                    // groups with 2 skipped gives 3 and 5, and both numbers are fed to the final
                    // "messageUpdateAll" text.
                    int processedGroups = 0;
                    int totalNumberOfGroups = 0;
                    processedGroups = groupNames.Count;
                    totalNumberOfGroups = groupNames.Count;
                    foreach(string groupName in groupNames)
                    {
                        // Cancelling between groups rolls back the whole transaction, which also
                        // discards the groups already rebuilt earlier in this loop.
                        if (Progress.WasTerminatedByUser)
                        {
                            if (Progress.IsShown)
                            {
                                Progress.Hide(true);
                            }
                            if (transaction.GetStatus() == TransactionStatus.Started)
                            {
                                transaction.RollBack();
                            }
                            return Result.Cancelled;
                        }
                        // Group membership is an exact, case-sensitive string match on groupName.
                        List<SmartFloor> floorGroup = new List<SmartFloor>();
                        foreach (var floor in existingFloors)
                        {
                            if (groupName.Equals(floor.floorGeneralInformation.groupName))
                            {
                                floorGroup.Add(floor);
                            }
                        }
                        // allGood stays true only while both layout supports keep their recorded
                        // geometry, wall type and width. Only then is the stored number of floors
                        // copied into the new layout. Otherwise numberOfFloors keeps whatever the
                        // InsertionSupportInformation instance starts with.
                        bool allGood = true;
                        if (floorGroup.Count > 0)
                        {
                            // Extract supports for floor ID 0
                            Element baseSupport = null;
                            Element endSupport = null;
                            Element layoutBeginingSupport = null;
                            Element layoutEndSupport = null;
                            // The four support ids are read from the first floor in the group, so
                            // every floor is compared against that floor's recorded original
                            // supports.
                            ElementId baseId = ElementIdWrapper.Create(floorGroup[0].originalSupports.originalBaseSupportId);
                            ElementId endId = ElementIdWrapper.Create(floorGroup[0].originalSupports.originalEndSupportId);
                            ElementId layoutBeginingId = ElementIdWrapper.Create(floorGroup[0].originalSupports.originalLayoutBeginingId);
                            ElementId layoutEndId = ElementIdWrapper.Create(floorGroup[0].originalSupports.originalLayoutEndId);
                            OriginalSupports originalSupportsData = null;
                            for (int i = 0; i < floorGroup.Count; i++)
                            {
                                if (floorGroup[i].originalSupports != null && originalSupportsData == null)
                                {
                                    originalSupportsData = floorGroup[0].originalSupports;
                                    break;
                                }
                            }
                            // Only groups whose recorded data has newFloors set are examined.
                            // Every other group is counted as skipped in the matching else branch.
                            if (originalSupportsData.newFloors)
                            {
                                // All four supports must still resolve to elements. If any lookup
                                // yields null, the group is left untouched and counted as skipped.
                                baseSupport = CollectorUtils.GetElement(document, baseId);
                                endSupport = CollectorUtils.GetElement(document, endId);
                                layoutBeginingSupport = CollectorUtils.GetElement(document, layoutBeginingId);
                                layoutEndSupport = CollectorUtils.GetElement(document, layoutEndId);
                                if (baseSupport != null && endSupport != null && layoutBeginingSupport != null &&
                                layoutEndSupport != null && originalSupportsData != null)
                                {
                                    bool wasChanged = false;
                                    bool supportsChanged = false;
                                    List<SmartFloorUpdateInformation> floorsWithDifferentSupports = new List<SmartFloorUpdateInformation>();
                                    // This runs before the group-level checks. It fills
                                    // floorsWithDifferentSupports with per-floor support swaps so
                                    // they can be reapplied after the rebuild. Its return value
                                    // alone can trigger a rebuild even when the four group
                                    // supports are unchanged.
                                    bool containsFloorWithDifferentSupports = ExtractFloorsWithDifferentSupports(document, appCreation, floorGroup, floorsWithDifferentSupports);
                                    // Check if it was changed
                                    Line wasChangedLine = null;
                                    // The current location line of the base support is compared
                                    // endpoint by endpoint and coordinate by coordinate, with a
                                    // 0.001 tolerance in Revit internal units. For example, a
                                    // recorded X of 10.000 against a current 10.002 differs by
                                    // 0.002, which is more than 0.001, so the base counts as
                                    // changed.
                                    LayoutDistributionCalculations.GetLocationLineForSupport(baseSupport, ref wasChangedLine);
                                    XYZ wasChangedLinePoint1 = CurveUtils.GetEndPoint(wasChangedLine, 0);
                                    XYZ wasChangedLinePoint2 = CurveUtils.GetEndPoint(wasChangedLine, 1);
                                    if (Math.Abs(wasChangedLinePoint1.X - originalSupportsData.originalBaseSupportX1) > 0.001 ||
                                        Math.Abs(wasChangedLinePoint1.Y - originalSupportsData.originalBaseSupportY1) > 0.001 ||
                                        Math.Abs(wasChangedLinePoint1.Z - originalSupportsData.originalBaseSupportZ1) > 0.001 ||
                                        Math.Abs(wasChangedLinePoint2.X - originalSupportsData.originalBaseSupportX2) > 0.001 ||
                                        Math.Abs(wasChangedLinePoint2.Y - originalSupportsData.originalBaseSupportY2) > 0.001 ||
                                        Math.Abs(wasChangedLinePoint2.Z - originalSupportsData.originalBaseSupportZ2) > 0.001)
                                    {
                                        wasChanged = true;
                                    }
                                    // Only wall supports get the extra wall-type-id and wall-width
                                    // comparisons. Other element kinds are judged by their
                                    // location line alone. Base and end changes set only
                                    // wasChanged; they do not clear allGood.
                                    if (baseSupport is Wall)
                                    {
                                        if ((baseSupport as Wall).WallType.Id.IntOrLong() != originalSupportsData.originalBaseSupportTypeId)
                                        {
                                            wasChanged = true;
                                        }
                                        if (Math.Abs(Parameters.GetWallWidthByParam(baseSupport) - originalSupportsData.originalBaseSupportThickness) > 0.001)
                                        {
                                            wasChanged = true;
                                        }
                                    }
                                    // Check if it was changed
                                    Line wasChangedLine2 = null;
                                    // The end support gets the same three tests as the base
                                    // support. Like the base, a change here only forces a rebuild
                                    // and leaves the stored floor count and the swap reapplication
                                    // intact.
                                    LayoutDistributionCalculations.GetLocationLineForSupport(endSupport, ref wasChangedLine2);
                                    XYZ wasChangedLine2Point1 = CurveUtils.GetEndPoint(wasChangedLine2, 0);
                                    XYZ wasChangedLine2Point2 = CurveUtils.GetEndPoint(wasChangedLine2, 1);
                                    if (Math.Abs(wasChangedLine2Point1.X - originalSupportsData.originalEndSupportX1) > 0.001 ||
                                        Math.Abs(wasChangedLine2Point1.Y - originalSupportsData.originalEndSupportY1) > 0.001 ||
                                        Math.Abs(wasChangedLine2Point1.Z - originalSupportsData.originalEndSupportZ1) > 0.001 ||
                                        Math.Abs(wasChangedLine2Point2.X - originalSupportsData.originalEndSupportX2) > 0.001 ||
                                        Math.Abs(wasChangedLine2Point2.Y - originalSupportsData.originalEndSupportY2) > 0.001 ||
                                        Math.Abs(wasChangedLine2Point2.Z - originalSupportsData.originalEndSupportZ2) > 0.001)
                                    {
                                        wasChanged = true;
                                    }
                                    if (endSupport is Wall)
                                    {
                                        if ((endSupport as Wall).WallType.Id.IntOrLong() != originalSupportsData.originalEndSupportTypeId)
                                        {
                                            wasChanged = true;
                                        }
                                        if (Math.Abs(Parameters.GetWallWidthByParam(endSupport) - originalSupportsData.originalEndSupportThickness) > 0.001)
                                        {
                                            wasChanged = true;
                                        }
                                    }
                                    // Check if it was changed
                                    Line wasChangedLine3 = null;
                                    LayoutDistributionCalculations.GetLocationLineForSupport(layoutBeginingSupport, ref wasChangedLine3);
                                    XYZ wasChangedLine3Point1 = CurveUtils.GetEndPoint(wasChangedLine3, 0);
                                    XYZ wasChangedLine3Point2 = CurveUtils.GetEndPoint(wasChangedLine3, 1);
                                    // Moving a layout support does three things: it forces a
                                    // rebuild, it clears allGood so the stored floor count is not
                                    // reused, and it sets supportsChanged, which later stops
                                    // per-floor support swaps from being reapplied.
                                    if (Math.Abs(wasChangedLine3Point1.X - originalSupportsData.originalLayoutBeginingX1) > 0.001 ||
                                        Math.Abs(wasChangedLine3Point1.Y - originalSupportsData.originalLayoutBeginingY1) > 0.001 ||
                                        Math.Abs(wasChangedLine3Point1.Z - originalSupportsData.originalLayoutBeginingZ1) > 0.001 ||
                                        Math.Abs(wasChangedLine3Point2.X - originalSupportsData.originalLayoutBeginingX2) > 0.001 ||
                                        Math.Abs(wasChangedLine3Point2.Y - originalSupportsData.originalLayoutBeginingY2) > 0.001 ||
                                        Math.Abs(wasChangedLine3Point2.Z - originalSupportsData.originalLayoutBeginingZ2) > 0.001)
                                    {
                                        wasChanged = true;
                                        supportsChanged = true;
                                        allGood = false;
                                    }
                                    // A changed wall type or width on a layout support clears
                                    // allGood but leaves supportsChanged false. The floor count is
                                    // recalculated, but per-floor swaps are still reapplied
                                    // afterwards.
                                    if (layoutBeginingSupport is Wall)
                                    {
                                        if ((layoutBeginingSupport as Wall).WallType.Id.IntOrLong() != originalSupportsData.originalLayoutBeginingTypeId)
                                        {
                                            wasChanged = true;
                                            allGood = false;
                                        }
                                        if (Math.Abs(Parameters.GetWallWidthByParam(layoutBeginingSupport) - originalSupportsData.originalLayoutBeginingThickness) > 0.001)
                                        {
                                            wasChanged = true;
                                            allGood = false;
                                        }
                                    }
                                    // Check if it was changed
                                    Line wasChangedLine4 = null;
                                    // The layout-end support follows exactly the same rules as the
                                    // layout-beginning support, both for the geometry check and
                                    // for the wall type and width checks.
                                    LayoutDistributionCalculations.GetLocationLineForSupport(layoutEndSupport, ref wasChangedLine4);
                                    XYZ wasChangedLine4Point1 = CurveUtils.GetEndPoint(wasChangedLine4, 0);
                                    XYZ wasChangedLine4Point2 = CurveUtils.GetEndPoint(wasChangedLine4, 1);
                                    if (Math.Abs(wasChangedLine4Point1.X - originalSupportsData.originalLayoutEndX1) > 0.001 ||
                                        Math.Abs(wasChangedLine4Point1.Y - originalSupportsData.originalLayoutEndY1) > 0.001 ||
                                        Math.Abs(wasChangedLine4Point1.Z - originalSupportsData.originalLayoutEndZ1) > 0.001 ||
                                        Math.Abs(wasChangedLine4Point2.X - originalSupportsData.originalLayoutEndX2) > 0.001 ||
                                        Math.Abs(wasChangedLine4Point2.Y - originalSupportsData.originalLayoutEndY2) > 0.001 ||
                                        Math.Abs(wasChangedLine4Point2.Z - originalSupportsData.originalLayoutEndZ2) > 0.001)
                                    {
                                        wasChanged = true;
                                        supportsChanged = true;
                                        allGood = false;
                                    }
                                    if (layoutEndSupport is Wall)
                                    {
                                        if ((layoutEndSupport as Wall).WallType.Id.IntOrLong() != originalSupportsData.originalLayoutEndTypeId)
                                        {
                                            wasChanged = true;
                                            allGood = false;
                                        }
                                        if (Math.Abs(Parameters.GetWallWidthByParam(layoutEndSupport) - originalSupportsData.originalLayoutEndThickness) > 0.001)
                                        {
                                            wasChanged = true;
                                            allGood = false;
                                        }
                                    }
                                    // A rebuild happens when any group support changed, or when at
                                    // least one floor's swapped support changed or disappeared.
                                    // Otherwise the group is counted as skipped.
                                    if (wasChanged || containsFloorWithDifferentSupports)
                                    {
                                        // previousSmartFloor gathers the void instances matched to
                                        // the existing precast floors. If it is non-empty, void
                                        // insertion is switched on for the new floors.
                                        // voidFamilyName holds the last matched void's name.
                                        ElementSet previousSmartFloor = new ElementSet();
                                        string voidFamilyName = string.Empty;
                                        string voidTypeName = string.Empty;
                                        InsertionSupportInformation insertionSupportInformation = new InsertionSupportInformation();
                                        insertionSupportInformation.baseSupport = baseSupport;
                                        insertionSupportInformation.endSupport = endSupport;
                                        insertionSupportInformation.layoutBeginingSupport = layoutBeginingSupport;
                                        insertionSupportInformation.layoutEndSupport = layoutEndSupport;
                                        // The panel length is fixed at 400 for every rebuilt group
                                        // before the distribution is calculated.
                                        insertionSupportInformation.panelLength = 400;
                                        // A parameter name from the configuration file wins.
                                        // Otherwise the name stored with the group's first floor
                                        // is used, and any exception while reading it is
                                        // swallowed, leaving the field at its initial value.
                                        if (!string.IsNullOrEmpty(widthParameterName))
                                        {
                                            insertionSupportInformation.widthParameterName = widthParameterName;
                                        }
                                        else
                                        {
                                            try
                                            {
                                                insertionSupportInformation.widthParameterName = floorGroup[0].floorGeneralInformation.widthParameterName;
                                            }
                                            catch
                                            {
                                                // ignored
                                            }
                                        }
                                        if (!string.IsNullOrEmpty(lengthParameterName))
                                        {
                                            insertionSupportInformation.lengthParameterName = lengthParameterName;
                                        }
                                        else
                                        {
                                            try
                                            {
                                                insertionSupportInformation.lengthParameterName = floorGroup[0].floorGeneralInformation.lengthParameterName;
                                            }
                                            catch
                                            {
                                                // ignored
                                            }
                                        }
                                        // One pass over the group fills the insertion settings.
                                        // The first cast floor found supplies
                                        // castInPlaceFloorType. Each precast floor overwrites
                                        // panelWidth, numberOfFloors, thickness and offset, so the
                                        // last precast floor wins those. Level and precast type
                                        // keep the first value found.
                                        Element lastFloor = null;
                                        Element originalFloorExistingData = null;
                                        for (int i = 0; i < floorGroup.Count; i++)
                                        {
                                            if (insertionSupportInformation.castInPlaceFloorType == null && floorGroup[i].floorGeneralInformation.castFloor)
                                            {
                                                lastFloor = CollectorUtils.GetElement(document, floorGroup[i].floorGeneralInformation.smartFloorId);
                                                if (lastFloor != null)
                                                {
                                                    Floor lastFloorAsFloor = lastFloor as Floor;
                                                    if (lastFloorAsFloor != null && insertionSupportInformation.castInPlaceFloorType == null)
                                                    {
                                                        insertionSupportInformation.castInPlaceFloorType = lastFloorAsFloor.FloorType;
                                                    }
                                                }
                                            }
                                            if (!floorGroup[i].floorGeneralInformation.castFloor)
                                            {
                                                // The stored width is rounded to 5 decimals before
                                                // use. For example, 1.19999999999 becomes 1.2.
                                                insertionSupportInformation.panelWidth = Math.Round(floorGroup[i].floorGeneralInformation.floorWidth, 5);
                                                originalFloorExistingData = CollectorUtils.GetElement(document, floorGroup[i].floorGeneralInformation.smartFloorId);
                                                if (allGood)
                                                {
                                                    insertionSupportInformation.numberOfFloors = floorGroup[i].floorGeneralInformation.numberOfFloors;
                                                }
                                                if (originalFloorExistingData != null)
                                                {
                                                    Floor originalFloorExistingDataAsFloor = originalFloorExistingData as Floor;
                                                    if (originalFloorExistingDataAsFloor != null)
                                                    {
                                                        if (insertionSupportInformation.level == null)
                                                        {
                                                            // The floor's level name from ElementInfoCS is
                                                            // resolved through allLevels. An unknown name leaves
                                                            // level null, to be filled by the first-level
                                                            // fallback after the loop.
                                                            ElementInfoCS infoService = new ElementInfoCS(originalFloorExistingData, true);
                                                            if (allLevels.ContainsKey(infoService.Level))
                                                            {
                                                                insertionSupportInformation.level = allLevels[infoService.Level];
                                                            }
                                                        }
                                                        if (insertionSupportInformation.precastFloorType == null)
                                                        {
                                                            insertionSupportInformation.precastFloorType = originalFloorExistingDataAsFloor.FloorType;
                                                        }
                                                        // Precast thickness is the sum of all
                                                        // compound-structure layer widths. For example,
                                                        // layers of 0.1, 0.5 and 0.05 give 0.65. That sum is
                                                        // then converted to the document's length units and
                                                        // stored as text.
                                                        double thickness = 0;
                                                        foreach (CompoundStructureLayer layer in originalFloorExistingDataAsFloor.FloorType.GetCompoundStructure().GetLayers())
                                                        {
                                                            thickness += layer.Width;
                                                        }
                                                        insertionSupportInformation.precastFloorThickness = thickness.Document_Length_DUT_FromApi(document, -1).ToString();
                                                        // The level offset is copied only when the floor has
                                                        // the height-above-level parameter and it stores a
                                                        // double. Otherwise floorOffset keeps its previous
                                                        // value.
                                                        Autodesk.Revit.DB.Parameter elementOffSetParameter = ParameterUtilsAc.GetParameter(originalFloorExistingData,
                                                                    BuiltInParameter.FLOOR_HEIGHTABOVELEVEL_PARAM);
                                                        if (elementOffSetParameter != null && elementOffSetParameter.StorageType == StorageType.Double)
                                                        {
                                                            insertionSupportInformation.floorOffset = elementOffSetParameter.AsDouble();
                                                        }
                                                        // Void instances are re-collected for each precast
                                                        // floor. When one matches this floor, it is recorded
                                                        // in previousSmartFloor and its name becomes the
                                                        // void name passed to the insertion.
                                                        List<FamilyInstance> listOfVoids = VoidSpacingExtractor.GetVoidSpacesInstancec(document);
                                                        VoidSpacingExtractor.FindAppropriateVoidSymbolForFloor(listOfVoids, originalFloorExistingDataAsFloor);
                                                        FamilyInstance appropriateVoid = VoidSpacingExtractor.FindAppropriateVoidInstanceForFloor(listOfVoids, originalFloorExistingDataAsFloor);
                                                        if (appropriateVoid != null)
                                                        {
                                                            previousSmartFloor.Insert(appropriateVoid);
                                                            voidFamilyName = appropriateVoid.Name;
                                                        }
                                                    }
                                                }
                                            }
                                            // The first non-empty group name among the floors
                                            // becomes voidTypeName, which is passed to
                                            // InsertFloors.
                                            if (string.IsNullOrEmpty(voidTypeName) && 
                                                !string.IsNullOrEmpty(floorGroup[i].floorGeneralInformation.groupName))
                                            {
                                                voidTypeName = floorGroup[i].floorGeneralInformation.groupName;
                                            }
                                            // Support offsets (impositions) are overwritten floor
                                            // by floor, so for each support the last floor that
                                            // carries a record for it supplies the value.
                                            if (floorGroup[i].baseSupport != null)
                                            {
                                                insertionSupportInformation.baseImposition = floorGroup[i].baseSupport.baseSupportOffset;
                                            }
                                            if (floorGroup[i].endSupport != null)
                                            {
                                                insertionSupportInformation.endImposition = floorGroup[i].endSupport.endSupportOffset;
                                            }
                                            if (floorGroup[i].layoutBeginingSupport != null)
                                            {
                                                insertionSupportInformation.layoutBeginingImposition = floorGroup[i].layoutBeginingSupport.layoutBeginingOffset;
                                            }
                                            if (floorGroup[i].layoutEndSupport != null)
                                            {
                                                insertionSupportInformation.layoutEndImposition = floorGroup[i].layoutEndSupport.layoutEndOffset;
                                            }
                                        }
                                        if (previousSmartFloor != null && previousSmartFloor.Size > 0)
                                        {
                                            insertionSupportInformation.inserVoidSpaces = true;
                                        }
                                        // If no floor gave a resolvable level, the first entry of
                                        // the level dictionary is used. With no levels at all, the
                                        // group is skipped and counted as not updated.
                                        if (insertionSupportInformation.level == null && allLevels != null && allLevels.Count > 0)
                                        {
                                            insertionSupportInformation.level = allLevels.Values.ElementAt(0);
                                        }
                                        if (insertionSupportInformation.level == null)
                                        {
                                            totalNumberOfGroups--;
                                            continue;
                                        }
                                        LayoutDistributionCalculations currentLayout = new LayoutDistributionCalculations();
                                        // The cast-in-place position defaults to "end" and is
                                        // replaced by the recorded castInPlacePosition when
                                        // present. The same value drives both the distribution
                                        // calculation and the insertion.
                                        string imposition = "end";
                                        if (!string.IsNullOrEmpty(originalSupportsData.castInPlacePosition))
                                        {
                                            imposition = originalSupportsData.castInPlacePosition;
                                        }
                                        // The old floors are deleted only after the distribution
                                        // succeeds, so a failed calculation leaves the group's
                                        // existing floors in place and just counts the group as
                                        // skipped.
                                        if (currentLayout.CalculateDistributionForWall(uiApp, imposition, insertionSupportInformation.numberOfFloors, insertionSupportInformation, true, false, false))
                                        {
                                            SubTransaction tempTransaction = null;
                                            // Every current floor of the group that still exists
                                            // is deleted inside a sub-transaction of the main
                                            // transaction. The document is then regenerated and
                                            // the view refreshed before the new floors are
                                            // inserted.
                                            ElementSet floorsToDelete = new ElementSet();
                                            if (floorGroup != null && floorGroup.Count > 0)
                                            {
                                                foreach (var existingFloor in floorGroup)
                                                {
                                                    long id = existingFloor.floorGeneralInformation.smartFloorId;
                                                    Element e = CollectorUtils.GetElement(document, id);
                                                    if (e != null)
                                                    {
                                                        floorsToDelete.Insert(e);
                                                    }
                                                }
                                            }
                                            if (floorsToDelete != null && floorsToDelete.Size > 0)
                                            {
                                                try
                                                {
                                                    tempTransaction = new SubTransaction(document);
                                                    if (tempTransaction.Start() == TransactionStatus.Started)
                                                    {
                                                        DocumentUtils.DeleteElement(document, floorsToDelete);
                                                        tempTransaction.Commit();
                                                        document.Regenerate();
                                                        uiDocument.RefreshActiveView();
                                                    }
                                                }
                                                catch
                                                {
                                                    // Only the sub-transaction is rolled back and an
                                                    // error message is shown. Execution then continues
                                                    // to insert the new floors for this group.
                                                    tempTransaction.RollBack();
                                                    MessageBox.Show(Localization.GetString("messageErrorWhileDeletingFloors"),
                                                        CurrentPackage.Package.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                                }
                                            }
                                            // The floor layout computed by
                                            // CalculateDistributionForWall is passed to
                                            // InsertFloors, together with the same imposition, the
                                            // void name and the group name gathered above.
                                            FloorInsertionInformation returnInformation = currentLayout.GetFloorInformation;
                                            InsertFloor flooInsert = new InsertFloor();
                                            flooInsert.VoidName = voidFamilyName;
                                            flooInsert.InsertFloors(uiApp, imposition, returnInformation, voidTypeName, insertionSupportInformation, 0, false);
                                            // Swaps are reapplied only when neither layout support
                                            // moved. The group is re-read from the document
                                            // because insertion created new floor elements, and
                                            // the old SmartFloor records no longer match them.
                                            if (!supportsChanged && floorsWithDifferentSupports != null && floorsWithDifferentSupports.Count > 0)
                                            {
                                                List<SmartFloor> newExistingFloors = GeneralSmartFloorFuctions.GetExistingSmartFloors(document);
                                                floorGroup = new List<SmartFloor>();
                                                foreach (var floor in newExistingFloors)
                                                {
                                                    if (groupName.Equals(floor.floorGeneralInformation.groupName))
                                                    {
                                                        floorGroup.Add(floor);
                                                    }
                                                }
                                                ApplyPreviuosDifferentSupports(uiApp, document, floorGroup, floorsWithDifferentSupports);
                                            }
                                        }
                                        else
                                        {
                                            totalNumberOfGroups--;
                                        }
                                    }
                                    else
                                    {
                                        totalNumberOfGroups--;
                                    }
                                }
                                else
                                {
                                    totalNumberOfGroups--;
                                }
                            }
                            else
                            {
                                totalNumberOfGroups--;
                            }
                        }
                    }
                    // A cancel pressed after the last in-loop check is still honoured here: the
                    // whole transaction is rolled back and Cancelled is returned.
                    if (Progress.IsShown && !Progress.WasTerminatedByUser)
                    {
                        Progress.Hide(true);
                    }
                    else if (Progress.IsShown && Progress.WasTerminatedByUser)
                    {
                        if (Progress.IsShown)
                        {
                            Progress.Hide(true);
                        }
                        if (transaction.GetStatus() == TransactionStatus.Started)
                        {
                            transaction.RollBack();
                        }
                        return Result.Cancelled;
                    }
                    // OK commits every rebuilt group. Any other answer rolls all of them back and
                    // returns Cancelled.
                    if (MessageBox.Show(string.Format(Localization.GetString("messageUpdateAll"), totalNumberOfGroups,
                         processedGroups), CurrentPackage.Package.DisplayName, MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.OK)
                    {
                        transaction.Commit();
                        return Result.Succeeded;
                    }
                    else
                    {
                        transaction.RollBack();
                        return Result.Cancelled;
                    }
                }
                else
                {
                    MessageBox.Show(Localization.GetString("messageNoSmartFloors"), CurrentPackage.Package.DisplayName,
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                    transaction.Commit();
                    return Result.Succeeded;
                }
            }
            catch (Exception ex)
            {
                // Any exception from the main flow rolls back all work, hides the progress window
                // and reports the exception message. The method still returns Succeeded, so the
                // message box is the only error report.
                if (transaction.GetStatus() == TransactionStatus.Started)
                {
                    transaction.RollBack();
                }
                if (Progress.IsShown)
                {
                    Progress.Hide(true);
                }
                MessageBox.Show(Localization.GetString("messageUpdateFloorsFail") + ex.Message,
                    CurrentPackage.Package.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return Result.Succeeded;
            }
        }

        /// <summary>
        /// Reapplies recorded support swaps to the rebuilt floors. Each floor is paired with every
        /// update entry whose recorded distance lies within 0.1 of the floor's floorDistance; for
        /// example, 12.30 and 12.36 match. Several entries can therefore act on one floor.
        /// Exceptions for a pair are swallowed, so one failure does not stop the rest.
        /// </summary>
        public static void ApplyPreviuosDifferentSupports(UIApplication uiApp, Document document, List<SmartFloor> groupFloors,
            List<SmartFloorUpdateInformation> listOfFloorsInfo)
        {
            foreach (var currentFloor in groupFloors)
            {
                foreach (var currentFloorUpdateInformation in listOfFloorsInfo)
                {
                    if (Math.Abs(currentFloorUpdateInformation.distance - currentFloor.floorGeneralInformation.floorDistance) < 0.1)
                    {
                        try
                        {
                            Element currentFloorAsElement = CollectorUtils.GetElement(document, currentFloor.floorGeneralInformation.smartFloorId);
                            if (currentFloorAsElement != null)
                            {
                                Floor floorAsFloor = currentFloorAsElement as Floor;
                                if (floorAsFloor != null)
                                {
                                    SmartFloor returnValue = null;
                                    // The base swap is attempted only when the recorded support
                                    // still exists. If Modify returns a new SmartFloor, its
                                    // element replaces floorAsFloor, so a following end swap works
                                    // on the floor produced by the base swap.
                                    if (currentFloorUpdateInformation.smartFloor.baseSupport != null && currentFloorUpdateInformation.baseExists)
                                    {
                                        // The void list is collected fresh right before each
                                        // Modify call, which receives it by reference.
                                        List<FamilyInstance> listOfVoids = VoidSpacingExtractor.GetVoidSpacesInstancec(document);
                                        Element trueReplacingElement = CollectorUtils.GetElement(document, currentFloorUpdateInformation.smartFloor.baseSupport.baseSupportId);
                                        SupportChange baseSupportChange = new SupportChange(uiApp, currentFloor, floorAsFloor, trueReplacingElement);
                                        returnValue = baseSupportChange.Modify(ref listOfVoids, "base");
                                        if (returnValue != null)
                                        {
                                            currentFloorAsElement = CollectorUtils.GetElement(document, returnValue.floorGeneralInformation.smartFloorId);
                                            floorAsFloor = currentFloorAsElement as Floor;
                                        }
                                    }
                                    if (currentFloorUpdateInformation.smartFloor.endSupport != null && currentFloorUpdateInformation.endExists)
                                    {
                                        List<FamilyInstance> listOfVoids = VoidSpacingExtractor.GetVoidSpacesInstancec(document);
                                        Element trueReplacingElement = CollectorUtils.GetElement(document, currentFloorUpdateInformation.smartFloor.endSupport.endSupportId);
                                        // When the base step did not run or returned null, the end
                                        // swap starts from the rebuilt floor's own SmartFloor
                                        // record.
                                        if (returnValue == null)
                                        {
                                            returnValue = currentFloor;
                                        }
                                        SupportChange baseSupportChange = new SupportChange(uiApp, returnValue, floorAsFloor, trueReplacingElement);
                                        returnValue = baseSupportChange.Modify(ref listOfVoids, "end");
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when at least one floor in the group has a swapped base or end support that
        /// has since changed or no longer exists. Floors marked cut, and floors whose element is
        /// gone, are skipped. Every floor with a swapped support gets one entry in
        /// listOfFloorsInfo, even when nothing about that support changed.
        /// </summary>
        public static bool ExtractFloorsWithDifferentSupports(Document document, Autodesk.Revit.Creation.Application appCreation, List<SmartFloor> groupFloors, List<SmartFloorUpdateInformation> listOfFloorsInfo)
        {
            bool containsFloorWithDifferentSupports = false;
            if (groupFloors != null && groupFloors.Count > 0)
            {
                foreach (var floor in groupFloors)
                {
                    if (!floor.floorGeneralInformation.cut)
                    {
                        long floorId = floor.floorGeneralInformation.smartFloorId;
                        Element currentFloor = CollectorUtils.GetElement(document, floorId);
                        if (currentFloor != null)
                        {
                            // A support counts as swapped when the floor's current support id
                            // differs from its recorded original id. Only such floors are
                            // recorded.
                            if ((floor.baseSupport != null && floor.baseSupport.baseSupportId != floor.originalSupports.originalBaseSupportId) ||
                                (floor.endSupport != null && floor.endSupport.endSupportId != floor.originalSupports.originalEndSupportId))
                            {
                                SmartFloorUpdateInformation differentSupports = new SmartFloorUpdateInformation();
                                // The floor distance is stored so the rebuilt floor can be matched
                                // later with a tolerance of 0.1.
                                differentSupports.distance = floor.floorGeneralInformation.floorDistance;
                                differentSupports.smartFloor = floor;
                                // The check compares each support with the floor's own recorded
                                // support data, not with the group's original supports.
                                SmartFloorBaseEndChange supportsChanged = CheckIfSupportChanged(floor, appCreation, document);
                                // For example, if a base swapped to another wall still sits at its
                                // recorded position with the same type and width, the entry is
                                // added with baseChanged false and does not by itself make the
                                // method return true.
                                if (floor.baseSupport != null && floor.baseSupport.baseSupportId != floor.originalSupports.originalBaseSupportId)
                                {
                                    if (CollectorUtils.GetElement(document, floor.baseSupport.baseSupportId) != null)
                                    {
                                        differentSupports.baseId = floor.baseSupport.baseSupportId;
                                        differentSupports.baseExists = true;
                                        differentSupports.baseChanged = supportsChanged.baseChanged;
                                        if (differentSupports.baseChanged)
                                        {
                                            containsFloorWithDifferentSupports = true;
                                        }
                                    }
                                    else
                                    {
                                        // A swapped base that no longer exists is treated as
                                        // changed, and baseExists is false, so
                                        // ApplyPreviuosDifferentSupports will not try to reapply
                                        // it.
                                        differentSupports.baseId = floor.baseSupport.baseSupportId;
                                        differentSupports.baseExists = false;
                                        differentSupports.baseChanged = true;
                                        if (differentSupports.baseChanged)
                                        {
                                            containsFloorWithDifferentSupports = true;
                                        }
                                    }
                                }
                                if (floor.endSupport != null && floor.endSupport.endSupportId != floor.originalSupports.originalEndSupportId)
                                {
                                    if (CollectorUtils.GetElement(document, floor.endSupport.endSupportId) != null)
                                    {
                                        differentSupports.endId = floor.endSupport.endSupportId;
                                        differentSupports.endExists = true;
                                        differentSupports.endChanged = supportsChanged.endChanged;
                                        if (differentSupports.endChanged)
                                        {
                                            containsFloorWithDifferentSupports = true;
                                        }
                                    }
                                    else
                                    {
                                        // The end support follows the same rule: a missing swapped
                                        // end is marked changed with endExists false, so it forces
                                        // a rebuild but is not reapplied.
                                        differentSupports.endId = floor.endSupport.endSupportId;
                                        differentSupports.endExists = false;
                                        differentSupports.endChanged = true;
                                        if (differentSupports.endChanged)
                                        {
                                            containsFloorWithDifferentSupports = true;
                                        }
                                    }
                                }
                                // The entry is added even when neither flag was set, so the swap
                                // is still reapplied after a rebuild triggered by other changes.
                                listOfFloorsInfo.Add(differentSupports);
                            }
                        }
                    }
                }
            }
            return containsFloorWithDifferentSupports;
        }

        /// <summary>
        /// Runs the same three tests as the group check — location line within 0.001, plus wall
        /// type id and wall width for walls — for the base and end supports separately. The
        /// comparison uses the floor's own recorded support data. A missing element or any
        /// exception leaves that side's flag false.
        /// </summary>
        public static SmartFloorBaseEndChange CheckIfSupportChanged(SmartFloor smartFloor, Autodesk.Revit.Creation.Application appCreation, Document document)
        {
            SmartFloorBaseEndChange toReturn = new SmartFloorBaseEndChange();
            //Check supports
            if (smartFloor.baseSupport != null)
            {
                try
                {
                    Element baseSupportElement = CollectorUtils.GetElement(document, smartFloor.baseSupport.baseSupportId);
                    if (baseSupportElement != null)
                    {
                        // Check if it was changed
                        Line wasChangedLine = null;
                        LayoutDistributionCalculations.GetLocationLineForSupport(baseSupportElement, ref wasChangedLine);
                        XYZ wasChangedLinePoint1 = CurveUtils.GetEndPoint(wasChangedLine, 0);
                        XYZ wasChangedLinePoint2 = CurveUtils.GetEndPoint(wasChangedLine, 1);
                        if (Math.Abs(wasChangedLinePoint1.X - smartFloor.baseSupport.baseSupportX1) > 0.001 ||
                            Math.Abs(wasChangedLinePoint1.Y - smartFloor.baseSupport.baseSupportY1) > 0.001 ||
                            Math.Abs(wasChangedLinePoint1.Z - smartFloor.baseSupport.baseSupportZ1) > 0.001 ||
                            Math.Abs(wasChangedLinePoint2.X - smartFloor.baseSupport.baseSupportX2) > 0.001 ||
                            Math.Abs(wasChangedLinePoint2.Y - smartFloor.baseSupport.baseSupportY2) > 0.001 ||
                            Math.Abs(wasChangedLinePoint2.Z - smartFloor.baseSupport.baseSupportZ2) > 0.001)
                        {
                            toReturn.baseChanged = true;
                        }
                        if (baseSupportElement is Wall)
                        {
                            if ((baseSupportElement as Wall).WallType.Id.IntOrLong() != smartFloor.baseSupport.baseSupportTypeId)
                            {
                                toReturn.baseChanged = true;
                            }
                            if (Math.Abs(Parameters.GetWallWidthByParam(baseSupportElement) - smartFloor.baseSupport.baseSupportThickness) > 0.001)
                            {
                                toReturn.baseChanged = true;
                            }
                        }
                    }
                }
                catch
                {
                }
            }
            // The end support is checked independently of the base, so both flags can be set on
            // the same call.
            if (smartFloor.endSupport != null)
            {
                try
                {
                    Element endSupportElement = CollectorUtils.GetElement(document, smartFloor.endSupport.endSupportId);
                    if (endSupportElement != null)
                    {
                        // Check if it was changed
                        Line wasChangedLine = null;
                        LayoutDistributionCalculations.GetLocationLineForSupport(endSupportElement, ref wasChangedLine);
                        XYZ wasChangedLinePoint1 = CurveUtils.GetEndPoint(wasChangedLine, 0);
                        XYZ wasChangedLinePoint2 = CurveUtils.GetEndPoint(wasChangedLine, 1);
                        if (Math.Abs(wasChangedLinePoint1.X - smartFloor.endSupport.endSupportX1) > 0.001 ||
                            Math.Abs(wasChangedLinePoint1.Y - smartFloor.endSupport.endSupportY1) > 0.001 ||
                            Math.Abs(wasChangedLinePoint1.Z - smartFloor.endSupport.endSupportZ1) > 0.001 ||
                            Math.Abs(wasChangedLinePoint2.X - smartFloor.endSupport.endSupportX2) > 0.001 ||
                            Math.Abs(wasChangedLinePoint2.Y - smartFloor.endSupport.endSupportY2) > 0.001 ||
                            Math.Abs(wasChangedLinePoint2.Z - smartFloor.endSupport.endSupportZ2) > 0.001)
                        {
                            toReturn.endChanged = true;
                        }
                        if (endSupportElement is Wall)
                        {
                            if ((endSupportElement as Wall).WallType.Id.IntOrLong() != smartFloor.endSupport.endSupportTypeId)
                            {
                                toReturn.endChanged = true;
                            }
                            if (Math.Abs(Parameters.GetWallWidthByParam(endSupportElement) - smartFloor.endSupport.endSupportThickness) > 0.001)
                            {
                                toReturn.endChanged = true;
                            }
                        }
                    }
                }
                catch
                {
                }
            }
            // The returned object always exists; both flags stay false when the floor has no
            // support records.
            return toReturn;
        }
    }
}
