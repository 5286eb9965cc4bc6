/*
 * Runs one Revit command for rooms, spaces or areas, chosen by a string. The caller sets uiApp and
 * action and calls Start, and StartProtected switches on action to a private command method. Every
 * command runs inside one outer Transaction opened before the switch. A Succeeded result commits
 * it, any other result rolls it back, and exceptions roll it back and show the error. Most
 * commands narrow or request a selection, open a form or a picking loop, and turn the dialog
 * outcome into Succeeded or Cancelled. PlaceRooms and PlaceSpace wrap each insertion in a
 * SubTransaction, commit and restart the outer transaction when they switch views, and share
 * modifyForm and baseElementForInsert with the insert-button click handler.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using AlvoNo.Utilities;
using AppDomainUtils = AlvoNo.Utilities.AppDomainUtils;
using AlvoNo.Utilities.Extensions;
using AlvoNo.Licensing;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AlvoNo.ElementExtentions;
using AlvoNo.ElementUtils;
using AlvoNo.Revit.Extentions.Calculate.Areas;
using AlvoNo.Survey.BusinessLogic;
using FormExitCodes = AlvoNo.Global.FormExitCodes;
using Form = System.Windows.Forms.Form;
using View = Autodesk.Revit.DB.View;

namespace AlvoNo.Revit.RAS.Core
{
    /// <summary>
    /// StartProtected fills _doc, _uidoc and _transaction, and the command methods read these
    /// fields, so calling a command outside StartProtected's switch would find them unset.
    /// </summary>
    class Core
    {
        /// <summary>
        /// Holds the outcome of the current run. StartProtected sets it to Failed before
        /// dispatching and then overwrites it with the command's return value, and only Succeeded
        /// leads to a commit. The field shares its name with the Revit Result enum, and C# resolves
        /// Result.Succeeded to the enum member in statements such as Result = Result.Failed.
        /// </summary>
        public Result Result;
        /// <summary>
        /// The caller must assign this before Start, because StartProtected and every command read
        /// uiApp.ActiveUIDocument from it.
        /// </summary>
        public UIApplication uiApp;
        /// <summary>
        /// Holds the active UI document's Document, captured once in StartProtected.
        /// CalculateSpecified..., PlaceSpaceFromProject, SortMark, ModifyElements and the view
        /// switches read it instead of querying uiApp again.
        /// </summary>
        private Document _doc;
        private UIDocument _uidoc;
        /// <summary>
        /// StartProtected switches on this key. A value that matches no case leaves Result at
        /// Failed, so the transaction is rolled back.
        /// </summary>
        public string action;
        public string actionParam;
        /// <summary>
        /// The outer transaction for the whole command, created and started in StartProtected.
        /// PlaceRooms, PlaceSpace and SetViewForSpaceInsertion commit and restart it around view
        /// changes, so during one run it can stand for several transactions in a row.
        /// </summary>
        private Transaction _transaction;
        /// <summary>
        /// This field is static, so it applies to every Core instance. While it is false, commands
        /// that take a selection first refuse mixed-category selections through
        /// IsMultipleCategoriesSelected, and they disable the pick-categories button on their
        /// forms.
        /// </summary>
        public static bool enableMultipleCategories = false;
        /// <summary>
        /// The element form opened by the element-form branch of PlaceRooms and PlaceSpace. It is a
        /// field so that buttonInsertRoom_Click can read its selected rows, set its ExitCode and
        /// close it.
        /// </summary>
        private AlvoNo.Revit.Extentions.Common.Controls.MODIFY2_TEST modifyForm = null;
        /// <summary>
        /// The template element chosen in buttonInsertRoom_Click. The placement loops copy its
        /// parameters onto each new room or space. When the template itself stands at the picked
        /// point, it is deleted and the new element replaces it as template.
        /// </summary>
        private Element baseElementForInsert = null;
        /// <summary>
        /// Holds the category ids allowed by the sort-mark command. SortMark fills it, and
        /// ToolStripMenuItemSortMarkGetData skips selected elements whose category is not in it. A
        /// null or empty set turns that filter off.
        /// </summary>
        private HashSet<long> _categoryIds;
        /// <summary>
        /// Runs the quantity analysis on uiApp and returns Succeeded whatever the analysis did, so
        /// StartProtected commits its changes.
        /// </summary>
        private Result AnalyzeParameters()
        {
            Revit.Extentions.BID.AnalyzeQuantities.AnalyseQuantities1 analyseQuantities = new Revit.Extentions.BID.AnalyzeQuantities.AnalyseQuantities1();
            analyseQuantities.Proceed(uiApp);
            return Result.Succeeded;
        }
        /// <summary>
        /// Places spaces for the rooms of the whole project. The data-reader path through
        /// InsertSpacesDataReaderForm needs a supported region, a data-load setting that allows it
        /// and at least one room with an HVAC id. Otherwise, or when the loaded table lacks the
        /// HVAC id column, it falls back to PlaceSpaceByProject, which creates one space per room.
        /// The data-reader path returns Succeeded only if the form confirmed the insertion.
        /// </summary>
        private Result AutomaticalyPlaceSpace()
        {
            View activeView = uiApp.ActiveUIDocument.ActiveView;
            Document document = uiApp.ActiveUIDocument.Document;
            UIDocument uiDoc = new UIDocument(document);
            List<Document> linkedDocuments = DocumentUtils.GetAllDocuments(document);
            if (uiDoc != null)
            {
                // Defaults to true, so a project without any spaces always tries the data-reader
                // path. The stored setting is read only when spaces already exist.
                bool spaceFromProject = true;
                List<Element> spacesCollection = CollectorUtils.GetElementsFromDocument<Space>(uiApp.ActiveUIDocument.Document, typeof(SpatialElement));
                if (spacesCollection != null && spacesCollection.Count > 0)
                {
                    Revit.RAS.Forms.DataLoadConfigurationFields dataLoadConfigurationFields = Revit.RAS.Functions.CommonFunctions.GetDataLoadConfigurationSettings();
                    if (dataLoadConfigurationFields != null)
                    {
                        // The stored flag is inverted. A SpaceFromProject setting of true makes
                        // this variable false, which sends the command straight to
                        // PlaceSpaceByProject.
                        spaceFromProject = !dataLoadConfigurationFields.SpaceFromProject;
                    }
                }
                // The document information gathered here is handed to PlaceSpaceByProject on both
                // fallback paths.
                List<DocumentInfo> allDocumentInformationData = Revit.RAS.Functions.SpatialElementPlacementManager.GetAllDocumentsInformation(uiApp.ActiveUIDocument.Document);
                Dictionary<string, List<Room>> roomsWithHvacIdCollection = new Dictionary<string, List<Room>>();
                Revit.RAS.GlobalParameters.ParametersMappingData parameterMappingData = Revit.RAS.GlobalParameters.GlobalParameters.GetParameterMappingData(uiApp.ActiveUIDocument.Document.DisplayUnitSystem);
                // Fills roomsWithHvacIdCollection in place. The condition below needs at least one
                // entry in it before the data file is used.
                Revit.RAS.Forms.CommonFunctions.ExtractExistingRooms(uiApp.ActiveUIDocument.Document, roomsWithHvacIdCollection, true, parameterMappingData);
                // All four conditions must hold for the file-driven path. For example, a supported
                // region, no spaces yet (so spaceFromProject stays true) and two entries in the
                // dictionary take the data-reader branch. The same project with an empty
                // dictionary goes to PlaceSpaceByProject.
                if (Revit.RAS.GlobalParameters.GlobalParameters.CheckIfCurrentRegionIsSupported() && spaceFromProject && roomsWithHvacIdCollection != null && roomsWithHvacIdCollection.Count > 0)
                {
                    string initialDirectory = string.Empty;
                    string initialFile = string.Empty;

                    // Resolves the space-types data file for the document's unit system into
                    // initialDirectory and initialFile. When this returns false the command ends
                    // Cancelled without placing anything.
                    if (Revit.RAS.Functions.CommonFunctions.GetInitialDirectoryAndFile(uiApp.ActiveUIDocument.Document.DisplayUnitSystem, "Space_Types.PN_14.pg_mechanical_loads.OST_MEPSpaces.txt", "Space_Types", "Space Types", ref initialDirectory, ref initialFile))
                    {
                        Revit.RAS.Forms.InsertSpacesDataReaderForm insertSpacesDataReaderForm = new Revit.RAS.Forms.InsertSpacesDataReaderForm(this.uiApp, AppDomainUtils.ConfigAppDomain.GetComponentName(), initialDirectory, initialFile, Ac.Mui.Localization.GetString("commandSpacePlacementConfiguration"), "SpacePlacementConfiguration.xml", true, true);
                        // The component name from the app domain is preferred as the
                        // shared-parameter group. A null or empty name falls back to the
                        // component's display name.
                        string sharedParametersGroupName = AppDomainUtils.ConfigAppDomain.GetComponentName();
                        if (string.IsNullOrEmpty(sharedParametersGroupName))
                        {
                            sharedParametersGroupName = CurrentComponent.Component.DisplayName;
                        }
                        insertSpacesDataReaderForm.parameterMappingData = parameterMappingData;
                        insertSpacesDataReaderForm.SharedParametersGroupName = sharedParametersGroupName;
                        insertSpacesDataReaderForm.DisableButtons = true;
                        // Loads the initial file into the reader's data table. This has to come
                        // before the column check below, which inspects that table.
                        insertSpacesDataReaderForm.InvokeDataTableInitializationForInitialFileInDataReader();

                        string parameterName = Revit.RAS.Forms.RoomSpaceGlobalParameters.parameterName_HVACId;

                        // The HVAC id column can be renamed through parameter mapping. When the
                        // mapping knows the default name by tooltip, its mapped Name is the column
                        // to look for; otherwise the default name is used.
                        if (parameterMappingData != null && parameterMappingData.ContainsByToolTipName(Revit.RAS.Forms.RoomSpaceGlobalParameters.parameterName_HVACId))
                        {
                            parameterName = parameterMappingData.GetParameterMapedDataByToolTipName(Revit.RAS.Forms.RoomSpaceGlobalParameters.parameterName_HVACId).Name;
                        }

                        // Only a table that contains that column is used for automatic placement.
                        // Without it the command falls back to one space per room.
                        if (insertSpacesDataReaderForm.dataReader.dataTable.Columns.Contains(parameterName))
                        {
                            insertSpacesDataReaderForm.AutomaticalyPlaceSpaces(true);

                            // confirmInsertion is false unless the user confirmed inside the form.
                            // False returns Cancelled, which rolls back every space the form
                            // inserted.
                            if (insertSpacesDataReaderForm.confirmInsertion)
                            {
                                return Result.Succeeded;
                            }
                            else
                            {
                                return Result.Cancelled;
                            }
                        }
                        else
                        {
                            // The data file lacks the HVAC id column, so spaces are placed one per
                            // room instead.
                            return PlaceSpaceByProject(allDocumentInformationData);
                        }


                    }
                    else
                    {
                        return Result.Cancelled;
                    }
                }
                else
                {
                    return PlaceSpaceByProject(allDocumentInformationData);
                }

            }
            return Result.Cancelled;
        }

        /// <summary>
        /// Creates a space for every room in the document whose phase matches the active view's
        /// phase. It shows a cancellable progress bar and, at the end, a log. The final OK/Cancel
        /// message decides whether all inserted spaces are committed or rolled back. With no rooms
        /// it shows a message and returns Cancelled.
        /// </summary>
        private Result PlaceSpaceByProject(List<DocumentInfo> allDocumentInformationData)
        {
            int numberOfInsertedSpaces = 0;
            List<Element> roomsCollection = CollectorUtils.GetElementsFromDocument<Room>(uiApp.ActiveUIDocument.Document, typeof(SpatialElement), true);
            if (roomsCollection != null && roomsCollection.Count > 0)
            {
                bool checkBoundingElements = false;
                bool haveLinkedDocuments = false;
                List<Document> linkedDocuments = DocumentUtils.GetLinkedDocuments(uiApp.ActiveUIDocument.Document);
                if (linkedDocuments != null && linkedDocuments.Count > 0)
                {
                    // Only the fact that links exist is kept; the list is cleared at once.
                    haveLinkedDocuments = true;
                    linkedDocuments.Clear();
                }
                // This document information is passed to PlaceSpaceForRoom. The bounding check
                // below uses the caller's allDocumentInformationData instead.
                List<DocumentInfo> documentInformationData = DocumentInfo.GetAllDocumentsInformation(this._doc, false);
                // The phase of the active view. Rooms are compared with it by phase name in the
                // loop.
                Phase phase = PhaseUtils.GetPhase(uiApp.ActiveUIDocument.ActiveView);
                Revit.Extentions.Common.LoggerByDataTable.Init(false, false, false);
                // The progress maximum is the room count. The counter is incremented once per
                // pass, including passes for null or non-room elements, so it always reaches the
                // maximum.
                AlvoNo.Revit.Extentions.Utilities.ProgressUtilities.ShowProgressWithInit(Ac.Mui.Localization.GetString("messageProceedingData"), roomsCollection.Count, true, true);
                int ind = 0;
                foreach (Element elem in roomsCollection)
                {
                    AlvoNo.Revit.Extentions.Utilities.ProgressUtilities.IncrementProgressCounter(false);
                    ind++;
                    // A user cancel returns Cancelled at once, so spaces already inserted for
                    // earlier rooms are rolled back with the outer transaction.
                    if (AlvoNo.Revit.Extentions.Utilities.ProgressUtilities.WasTerminatedByUser())
                    {
                        Revit.Extentions.Utilities.ProgressUtilities.HideCancel();
                        Revit.Extentions.Utilities.ProgressUtilities.Hide();
                        return Result.Cancelled;
                    }

                    if (elem != null)
                    {

                        Room room = elem as Room;
                        if (room != null)
                        {
                            Revit.Extentions.Utilities.ProgressUtilities.SetStatus(string.Format(Ac.Mui.Localization.GetString("messagePlacingSpaceForRoom"), ind, roomsCollection.Count, ((Element)room).Id.IntOrLong()));
                            // Checked only while the project has links and no room has reported
                            // yet. After the first true, checkBoundingElements stays true and the
                            // short-circuit skips further calls.
                            if (haveLinkedDocuments && !checkBoundingElements)
                            {
                                checkBoundingElements = Revit.RAS.Functions.CommonFunctions.CheckIfRoomBoundingForElementIsSet(allDocumentInformationData, checkBoundingElements, room);
                            }

                            Phase roomPhase = PhaseUtils.GetPhase(room);
                            // A null phase on either side disables the filter. For example, view
                            // phase "New" and room phase "Existing" skip the room, while a room
                            // whose phase cannot be read is always processed.
                            if (phase == null || roomPhase == null || roomPhase.Name == phase.Name)
                            {
                                // PlaceSpaceForRoom receives the running count and returns it,
                                // increased when it inserts a space. numberOfInsertedSpaces
                                // therefore ends as the total used in the summary.
                                numberOfInsertedSpaces = Forms.CommonFunctions.PlaceSpaceForRoom(this.uiApp, numberOfInsertedSpaces, room, documentInformationData);
                            }
                        }
                    }
                }
                Revit.Extentions.Utilities.ProgressUtilities.HideCancel();
                Revit.Extentions.Utilities.ProgressUtilities.Hide();
                // The log started before the loop is shown here and then disposed.
                Revit.Extentions.Common.LoggerByDataTable.Show(true);
                Revit.Extentions.Common.LoggerByDataTable.Dispose();
                // For example, 12 rooms in the project with 9 spaces inserted formats the message
                // with "12" and "9". Rooms skipped by the phase filter still count in the first
                // number.
                string infoText = string.Format(Ac.Mui.Localization.GetString("messageInsertedSpacesBySelectedRooms"), roomsCollection.Count.ToString(), numberOfInsertedSpaces.ToString());
                if (checkBoundingElements)
                {
                    infoText = infoText + "\n" + Ac.Mui.Localization.GetString("messagePleaseCheckYourLinkedDocumentProperties");
                }

                // Cancel on this summary returns Cancelled, and StartProtected then rolls back
                // every inserted space.
                if (MessageBox.Show(infoText, AppDomainUtils.ConfigAppDomain.GetComponentName(), MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.OK)
                {
                    return Result.Succeeded;
                }
                else
                {
                    return Result.Cancelled;
                }
            }
            // Reached when the collector finds no rooms at all.
            MessageBox.Show(Ac.Mui.Localization.GetString("messageNoRooms"), CurrentComponent.Component.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            return Result.Cancelled;
        }
        /// <summary>
        /// Narrows the selection to spaces and, when nothing suitable is selected, falls back to
        /// every space in the document. It then opens the element form with the exhaust-airflow
        /// controller. The selection is rewritten in several passes because each check reads the
        /// current UI selection. The form's DialogResult decides commit or rollback.
        /// </summary>
        private Result CalculateSpecifiedExhaustAirflow()
        {
            // With the static switch off, a selection spanning several categories stops the
            // command. IsMultipleCategoriesSelected has already shown its message.
            if (!enableMultipleCategories && this.IsMultipleCategoriesSelected())
            {
                return Result.Cancelled;
            }
            List<Element> selectedElements = SelectionUtils.GetSelectionElements(this.uiApp.ActiveUIDocument);
            if (this.uiApp != null && this.uiApp.ActiveUIDocument != null && selectedElements != null && !CollectionUtils.IsNullOrEmptyIList(selectedElements))
            {
                List<Element> spaceElements = new List<Element>();
                foreach (Element elem in selectedElements)
                {
                    // The first pass keeps elements by category id; -2003600 is the id
                    // ModifyElements adds for OST_MEPSpaces. A selection with no such element is
                    // cleared and left empty.
                    if (elem != null && elem.Category != null && elem.Category.Id != null && elem.Category.Id.IntOrLong() == -2003600L)
                    {
                        spaceElements.Add(elem);
                    }
                }
                SelectionUtils.ClearSelection(uiApp.ActiveUIDocument);
                if (spaceElements != null && spaceElements.Count > 0)
                {
                    SelectionUtils.SelectElements(this.uiApp.ActiveUIDocument, spaceElements);
                }
            }

            selectedElements = SelectionUtils.GetSelectionElements(this.uiApp.ActiveUIDocument);
            // An empty selection, whether empty from the start or after the pass above, is
            // replaced by every existing space in the document.
            if (this.uiApp != null && this.uiApp.ActiveUIDocument != null && CollectionUtils.IsNullOrEmptyIList(selectedElements))
            {
                List<Element> spaceElementsCol = SpatialElementUtils.ExtractExistingSpaces(this._doc);
                SelectionUtils.ClearSelection(uiApp.ActiveUIDocument);
                if (spaceElementsCol != null)
                {
                    SelectionUtils.SelectElements(this.uiApp.ActiveUIDocument, spaceElementsCol);
                }
            }

            selectedElements = SelectionUtils.GetSelectionElements(this.uiApp.ActiveUIDocument);
            if (this.uiApp != null && this.uiApp.ActiveUIDocument != null && selectedElements != null && !CollectionUtils.IsNullOrEmptyIList(selectedElements))
            {
                try
                {
                    List<Element> spaceElements = new List<Element>();
                    // The second pass filters by runtime type instead of category id. If anything
                    // throws, the selection is cleared, which leads to the no-spaces message
                    // below.
                    foreach (Element elem in selectedElements)
                    {
                        if (elem != null)
                        {
                            Space space = elem as Space;
                            if (space != null)
                            {
                                spaceElements.Add(elem);
                            }
                        }
                    }

                    SelectionUtils.ClearSelection(uiApp.ActiveUIDocument);
                    if (spaceElements != null && spaceElements.Count > 0)
                    {
                        SelectionUtils.SelectElements(this.uiApp.ActiveUIDocument, spaceElements);
                    }
                }
                catch
                {
                    SelectionUtils.ClearSelection(uiApp.ActiveUIDocument);
                }
            }

            selectedElements = SelectionUtils.GetSelectionElements(this.uiApp.ActiveUIDocument);
            // A selection still empty here means the document has no spaces, so the message is
            // shown and the command returns Cancelled.
            if (this.uiApp != null && this.uiApp.ActiveUIDocument != null && CollectionUtils.IsNullOrEmptyIList(selectedElements))
            {
                MessageBox.Show(Ac.Mui.Localization.GetString("messageNoSpaces"), AppDomainUtils.ConfigAppDomain.GetComponentName(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return Result.Cancelled;
            }

            else
            {
                // A local set that hides the field of the same name. Only the form receives it,
                // and it limits the form to the space category id.
                HashSet<long> _categoryIds = new HashSet<long>();
                _categoryIds.Add(-2003600);

                List<ParameterInfo> mappedParameters = new List<ParameterInfo>();

                Space firstSpace = null;
                // Each pass overwrites firstSpace, so after the loop it holds the cast of the last
                // selected element. By this point the selection holds only spaces.
                foreach (Element elem in selectedElements)
                {
                    try
                    {
                        firstSpace = elem as Space;
                    }
                    catch
                    {
                        firstSpace = null;
                    }
                }

                if (firstSpace != null)
                {
                    try
                    {
                        // Fills mappedParameters with defaults taken from that space. The false
                        // flag is what differs from the supply command, which passes true. Any
                        // exception sets the list to null, and the form is then built with null.
                        Revit.RAS.GlobalParameters.GlobalParameters.FillDefaultParameters(mappedParameters, firstSpace, false);
                    }
                    catch
                    {
                        mappedParameters = null;
                    }
                }

                AlvoNo.Revit.Extentions.Common.Controls.MODIFY2_TEST form = new AlvoNo.Revit.Extentions.Common.Controls.MODIFY2_TEST(mappedParameters);
                // The controller's constructor flag also tells exhaust (false) apart from supply
                // (true).
                AlvoNo.Revit.RAS.ModifyController.CalculateSupplyModify2CommonCommandsForAreas formCon = new AlvoNo.Revit.RAS.ModifyController.CalculateSupplyModify2CommonCommandsForAreas(false);

                formCon.parameterMappingData = Revit.RAS.GlobalParameters.GlobalParameters.GetParameterMappingData(uiApp.ActiveUIDocument.Document.DisplayUnitSystem);
                form.FormController = formCon;
                form.CategoryIds = _categoryIds;
                // Picks the library location for the document's unit system from the installed
                // library path. The ?. operator passes null when InstalledComponent is null.
                form.BidLibraryLocation = Revit.Extentions.Utilities.LibraryUtilities.GetLibraryLocation(this._doc.DisplayUnitSystem, Revit.Extentions.Utilities.LibraryUtilities.GetInstalledLibraryLocation(CurrentComponent.InstalledComponent?.LibraryLocation), false);
                if (!enableMultipleCategories)
                {
                    form.DissablePickCategoriesButton(true);
                }

                form.Text = Ac.Mui.Localization.GetString("commandCalculateSpecifiedExhaustAirflow");
                form.elementBrowser.labelNumberOfRows.Text = Ac.Mui.Localization.GetString("lableNumberofEements", "Number of Elements:");
                // The second argument is the settings-file constant for this command, so the
                // supply command keeps its own file.
                form.ShowDialog(uiApp, Revit.RAS.Forms.RoomSpaceGlobalParameters.SpecifiedExaustAirflowSelectedParametersFile);
                // A Refresh exit lets the user pick one element and then reopens the form.
                // ExitCode is reset to OnClosing first, so the loop ends unless the reopened form
                // sets Refresh again.
                while (true)
                {
                    if (form.ExitCode == FormExitCodes.Refresh)
                    {
                        SelectionUtils.PickOne(uiApp.ActiveUIDocument);
                        form.ExitCode = FormExitCodes.OnClosing;
                        form.ShowDialog();
                    }
                    else
                    {
                        break;
                    }
                }

                // Only OK counts as success. Closing the form any other way rolls back whatever it
                // wrote.
                if (form.DialogResult == DialogResult.OK)
                {
                    return Result.Succeeded;
                }
                else
                {
                    return Result.Cancelled;
                }
            }
        }
        /// <summary>
        /// Runs the same selection passes and form as CalculateSpecifiedExhaustAirflow. Only the
        /// FillDefaultParameters flag, the controller flag, the parameters file and the title
        /// differ.
        /// </summary>
        private Result CalculateSpecifiedSupplyAirflow()
        {
            if (!enableMultipleCategories && this.IsMultipleCategoriesSelected())
            {
                return Result.Cancelled;
            }
            List<Element> selectedElements = SelectionUtils.GetSelectionElements(this.uiApp.ActiveUIDocument);
            if (this.uiApp != null && this.uiApp.ActiveUIDocument != null && selectedElements != null && !CollectionUtils.IsNullOrEmptyIList(selectedElements))
            {
                List<Element> spaceElements = new List<Element>();
                foreach (Element elem in selectedElements)
                {
                    if (elem != null && elem.Category != null && elem.Category.Id != null && elem.Category.Id.IntOrLong() == -2003600L)
                    {
                        spaceElements.Add(elem);
                    }
                }
                SelectionUtils.ClearSelection(uiApp.ActiveUIDocument);
                if (spaceElements != null && spaceElements.Count > 0)
                {
                    SelectionUtils.SelectElements(this.uiApp.ActiveUIDocument, spaceElements);
                }
            }

            selectedElements = SelectionUtils.GetSelectionElements(this.uiApp.ActiveUIDocument);
            if (this.uiApp != null && this.uiApp.ActiveUIDocument != null && CollectionUtils.IsNullOrEmptyIList(selectedElements))
            {
                List<Element> spaceElementsCol = SpatialElementUtils.ExtractExistingSpaces(this._doc);
                SelectionUtils.ClearSelection(uiApp.ActiveUIDocument);
                if (spaceElementsCol != null)
                {
                    SelectionUtils.SelectElements(this.uiApp.ActiveUIDocument, spaceElementsCol);
                }
            }

            selectedElements = SelectionUtils.GetSelectionElements(this.uiApp.ActiveUIDocument);
            if (this.uiApp != null && this.uiApp.ActiveUIDocument != null && selectedElements != null && !CollectionUtils.IsNullOrEmptyIList(selectedElements))
            {
                try
                {
                    List<Element> spaceElements = new List<Element>();
                    foreach (Element elem in selectedElements)
                    {
                        if (elem != null)
                        {
                            Space space = elem as Space;
                            if (space != null)
                            {
                                spaceElements.Add(elem);
                            }
                        }
                    }

                    SelectionUtils.ClearSelection(uiApp.ActiveUIDocument);
                    if (spaceElements != null && spaceElements.Count > 0)
                    {
                        SelectionUtils.SelectElements(this.uiApp.ActiveUIDocument, spaceElements);
                    }
                }
                catch
                {
                    SelectionUtils.ClearSelection(uiApp.ActiveUIDocument);
                }
            }

            selectedElements = SelectionUtils.GetSelectionElements(this.uiApp.ActiveUIDocument);
            if (this.uiApp != null && this.uiApp.ActiveUIDocument != null && CollectionUtils.IsNullOrEmptyIList(selectedElements))
            {
                MessageBox.Show(Ac.Mui.Localization.GetString("messageNoSpaces"), AppDomainUtils.ConfigAppDomain.GetComponentName(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return Result.Cancelled;
            }

            else
            {
                List<ParameterInfo> mappedParameters = new List<ParameterInfo>();

                Space firstSpace = null;
                foreach (Element elem in selectedElements)
                {
                    try
                    {
                        firstSpace = elem as Space;
                    }
                    catch
                    {
                        firstSpace = null;
                    }
                }

                if (firstSpace != null)
                {
                    try
                    {
                        // Passes true here, where the exhaust command passes false.
                        Revit.RAS.GlobalParameters.GlobalParameters.FillDefaultParameters(mappedParameters, firstSpace, true);
                    }
                    catch
                    {
                        mappedParameters = null;
                    }
                }


                HashSet<long> _categoryIds = new HashSet<long>();
                _categoryIds.Add(-2003600);
                Revit.Extentions.Common.Controls.MODIFY2_TEST form = new Revit.Extentions.Common.Controls.MODIFY2_TEST(mappedParameters);
                // The controller flag is true for supply.
                Revit.RAS.ModifyController.CalculateSupplyModify2CommonCommandsForAreas formCon = new Revit.RAS.ModifyController.CalculateSupplyModify2CommonCommandsForAreas(true);

                formCon.parameterMappingData = Revit.RAS.GlobalParameters.GlobalParameters.GetParameterMappingData(uiApp.ActiveUIDocument.Document.DisplayUnitSystem);
                form.FormController = formCon;
                form.CategoryIds = _categoryIds;
                form.BidLibraryLocation = Revit.Extentions.Utilities.LibraryUtilities.GetLibraryLocation(this._doc.DisplayUnitSystem, Revit.Extentions.Utilities.LibraryUtilities.GetInstalledLibraryLocation(CurrentComponent.InstalledComponent?.LibraryLocation), false);
                if (!enableMultipleCategories)
                {
                    form.DissablePickCategoriesButton(true);
                }

                form.Text = Ac.Mui.Localization.GetString("commandCalculateSpecifiedSupplyAirflow");
                form.elementBrowser.labelNumberOfRows.Text = Ac.Mui.Localization.GetString("lableNumberofEements", "Number of Elements:");
                form.ShowDialog(uiApp, Revit.RAS.Forms.RoomSpaceGlobalParameters.SpecifiedSupplyAirflowSelectedParametersFile);
                while (true)
                {
                    if (form.ExitCode == FormExitCodes.Refresh)
                    {
                        SelectionUtils.PickOne(uiApp.ActiveUIDocument);
                        form.ExitCode = FormExitCodes.OnClosing;
                        form.ShowDialog();
                    }
                    else
                    {
                        break;
                    }
                }

                if (form.DialogResult == DialogResult.OK)
                {
                    return Result.Succeeded;
                }
                else
                {
                    return Result.Cancelled;
                }
            }
        }
        /// <summary>
        /// Opens the data-load settings form. OK commits whatever the form wrote; any other result
        /// rolls it back.
        /// </summary>
        private Result DataLoadConfiguration()
        {
            Revit.RAS.Forms.LoadSettingsForm loadSettings = new RAS.Forms.LoadSettingsForm();
            loadSettings.uiApp = uiApp;

            if (loadSettings.ShowDialog() == DialogResult.OK)
            {
                return Result.Succeeded;
            }
            else
            {
                return Result.Cancelled;
            }
        }
        /// <summary>
        /// Copies a room or space. The reference is a single valid preselected element or a
        /// prompted pick, and each point picked afterwards receives a copy through
        /// PlaceRoomSpaceCopy. bic limits the reference to rooms or to spaces, and null accepts
        /// either. Point picking loops until Revit throws on cancel, and a final question decides
        /// whether the copies stay.
        /// </summary>
        private Result CopyElement(BuiltInCategory? bic = null)
        {
            bool wasModified = false;

            try
            {
                View activeView = uiApp.ActiveUIDocument.ActiveView;

                // Only floor plans and area plans are accepted. Any other view shows a message and
                // returns Cancelled.
                if (activeView != null && (activeView.ViewType == ViewType.FloorPlan || activeView.ViewType == ViewType.AreaPlan))
                {
                    Document document = uiApp.ActiveUIDocument.Document;
                    UIDocument uiDoc = new UIDocument(document);
                    List<Element> selectedElements = SelectionUtils.GetSelectionElements(uiApp.ActiveUIDocument);
                    List<Document> linkedDocuments = DocumentUtils.GetAllDocuments(document);
                    Element referenceElement = null;
                    Reference reference = null;
                    bool selectElement = true;

                    // A preselection is reused only when it is exactly one element that passes
                    // CheckForValidElement. An invalid element shows that method's message and the
                    // prompt follows.
                    if (selectedElements.Count == 1)
                    {
                        foreach (Element elem in selectedElements)
                        {
                            if (elem != null)
                            {
                                if (!this.CheckForValidElement(elem, bic))
                                {
                                    selectElement = true;
                                }
                                else
                                {
                                    selectElement = false;
                                    referenceElement = elem;
                                }
                            }
                            else
                            {
                                selectElement = true;
                            }
                        }
                    }
                    else
                    {
                        // Any other selection count clears the selection and forces a pick.
                        SelectionUtils.ClearSelection(uiApp.ActiveUIDocument);
                        selectElement = true;
                    }

                    RAS.GlobalParameters.RoomSpaceSelectionFilter filter = new RAS.GlobalParameters.RoomSpaceSelectionFilter();

                    // Repeats until a valid reference is picked. Cancel on the prompt returns
                    // Succeeded with nothing changed yet. Any exception from the pick, Escape
                    // included, returns Cancelled through the inner catch.
                    while (selectElement)
                    {
                        try
                        {
                            string displayMessage = Ac.Mui.Localization.GetString("messageSelectReferenceElement");

                            if (bic != null)
                            {
                                if (bic == BuiltInCategory.OST_Rooms)
                                {
                                    displayMessage = Ac.Mui.Localization.GetString("messageSelectReferenceElementRoom");
                                }
                                else if (bic == BuiltInCategory.OST_MEPSpaces)
                                {
                                    displayMessage = Ac.Mui.Localization.GetString("messageSelectReferenceElementSpace");
                                }
                            }

                            if (MessageBox.Show(displayMessage, AppDomainUtils.ConfigAppDomain.GetComponentName(), MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.OK)
                            {
                                // The pick filter follows bic: spaces only, rooms only, or the
                                // combined room/space filter for null and for any other category.
                                if (bic == null)
                                {
                                    reference = uiDoc.Selection.PickObject(ObjectType.Element, filter);
                                }
                                else
                                {
                                    if (bic == BuiltInCategory.OST_MEPSpaces)
                                    {
                                        reference = uiDoc.Selection.PickObject(ObjectType.Element, new RAS.GlobalParameters.SpaceSelectionFilter());
                                    }
                                    else if (bic == BuiltInCategory.OST_Rooms)
                                    {
                                        reference = uiDoc.Selection.PickObject(ObjectType.Element, new RAS.GlobalParameters.RoomSelectionFilter());
                                    }
                                    else
                                    {
                                        reference = uiDoc.Selection.PickObject(ObjectType.Element, filter);
                                    }
                                }

                                referenceElement = document.GetElement(reference);

                                // An invalid pick shows CheckForValidElement's message and loops
                                // back to the prompt.
                                if (this.CheckForValidElement(referenceElement, bic))
                                {
                                    break;
                                }
                            }

                            else
                            {
                                return Result.Succeeded;
                            }
                        }

                        catch
                        {
                            return Result.Cancelled;
                        }
                    }

                    if (referenceElement != null)
                    {
                        // This loop has no exit of its own. It ends only when PickPoint or a copy
                        // throws, usually an OperationCanceledException when the user presses
                        // Escape, which the catch below handles.
                        while (true)
                        {
                            XYZ referencePoint = uiApp.ActiveUIDocument.Selection.PickPoint(ObjectSnapTypes.None);

                            if (referencePoint != null)
                            {
                                // wasModified records that at least one copy was placed, which
                                // decides whether the user is asked to keep the changes.
                                if (RAS.Functions.CommonFunctions.PlaceRoomSpaceCopy(referencePoint, referenceElement, document, uiApp, linkedDocuments, false))
                                {
                                    if (!wasModified)
                                    {
                                        wasModified = true;
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    MessageBox.Show(Ac.Mui.Localization.GetString("messageNotFloorPlanView"), AppDomainUtils.ConfigAppDomain.GetComponentName(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return Result.Cancelled;
                }
            }

            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                // Escape during point picking ends here. With copies placed, Yes keeps them
                // (Succeeded) and No discards them (Cancelled). With none placed the result is
                // Cancelled.
                if (wasModified)
                {
                    if (MessageBox.Show(Ac.Mui.Localization.GetString("messageApplyChanges"), AppDomainUtils.ConfigAppDomain.GetComponentName(), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                    {
                        return Result.Succeeded;
                    }
                    else
                    {
                        return Result.Cancelled;
                    }
                }
                else
                {
                    return Result.Cancelled;
                }
            }

            catch
            {
                // Any other exception also ends Cancelled, which rolls back copies already placed.
                return Result.Cancelled;
            }

            return Result.Succeeded;
        }
        /// <summary>
        /// The command body StartProtected is passed to LicencingValidation.StartIfValid together
        /// with the license check, so it runs through that call and not directly.
        /// </summary>
        public void Start()
        {
            LicencingValidation.StartIfValid(StartProtected, () => Licenses.CheckForRasManagerLicense());
        }

        /// <summary>
        /// Prepares culture, language and the app domain, opens the outer transaction and runs the
        /// command named by action. It commits only when the command returns Succeeded. Exceptions
        /// from a command roll back the transaction and show the error text.
        /// </summary>
        public void StartProtected()
        {
            // Culture and UI language are set before InitAppDomain, which receives the language
            // just chosen. The component name is set last, from the same display name
            // InitAppDomain gets.
            Ac.Mui.Utils.Culture.ResetCurrentCultureToOriginal();
            Ac.Mui.Localization.Language = AppDomainUtils.ConfigAppDomain.GetDesiredLanguage("en");
            Ac.Mui.Utils.Culture.SetEnglishDecimalNumberFormat();
            AppDomainUtils.ConfigAppDomain.InitAppDomain(Ac.Mui.Localization.Language, Revit.RAS.Properties.Resources.ApplicationData_ProductF18, Revit.RAS.Properties.Resources.ApplicationData_SubProductF18, Commands.commandEHelp.GetHelpURL(), CurrentComponent.Component.DisplayName);
            AppDomainUtils.ConfigAppDomain.SetComponentName(CurrentComponent.Component.DisplayName);

            // Set before the error check, so an early return, or an action that matches no case,
            // leaves Failed. The transaction is then never opened or is rolled back.
            Result = Result.Failed;
            // Existing global errors stop the command before any transaction is created.
            // SurveyHelper is not reached on this path.
            if (AlvoNo.Revit.Extentions.Utilities.GlobalErrorHandler.HaveGlobalErrors())
            {
                return;
            }
            Ac.Mui.Localization.DebugMode = false;
            // Captured after the error check, so every command reads the document that was active
            // when this run started.
            _doc = uiApp.ActiveUIDocument.Document;
            _uidoc = new UIDocument(_doc);

            // The failure preprocessor is attached before Start, so it covers failures raised
            // while this transaction is open. SetClearAfterRollback(true) clears pending failures
            // when the transaction is rolled back.
            _transaction = new Transaction(uiApp.ActiveUIDocument.Document);
            FailureHandlingOptions g = _transaction.GetFailureHandlingOptions();
            g.SetFailuresPreprocessor(new Revit.Extentions.Common.Controls.Modify2.Controllers.NewAssemblyCreatedMessageSwallower());
            g.SetClearAfterRollback(true);
            _transaction.SetFailureHandlingOptions(g);

            // Started before the switch, so every command runs inside an open transaction named
            // after the package's display name.
            _transaction.Start(CurrentPackage.Package.DisplayName);

            try
            {
                // Each case stores the command's return value in Result. Some keys share one
                // method by passing a BuiltInCategory; for example, ModifyElementsRoom and
                // ModifyElementsSpace both call ModifyElements.
                switch (action)
                {
                    case "CommandDataLoadConfigurationn":
                        Result = DataLoadConfiguration();
                        break;
                    case "Configuration":
                        Result = Configuration();
                        break;
                    case "ModifyElements":
                        Result = ModifyElements();
                        break;
                    case "ModifyElementsRoom":
                        Result = ModifyElements(BuiltInCategory.OST_Rooms);
                        break;
                    case "ModifyElementsSpace":
                        Result = ModifyElements(BuiltInCategory.OST_MEPSpaces);
                        break;
                    case "ModifyElementsAreas":
                        Result = ModifyElements(BuiltInCategory.OST_Areas);
                        break;
                    case "CreateBoundariesAndAreas":
                        Result = CreateBoundariesAndAreas();
                        break;
                    case "InsertAreasFromDefault":
                        Result = InsertAreasFromDefaultSettings();
                        break;
                    case "DataReader":
                        Result = ReadDataFile();
                        break;
                    case "RoomPlacementConfiguration":
                        Result = ConfigureRoomPlacement();
                        break;
                    case "PlaceRooms":
                        Result = PlaceRooms();
                        break;
                    case "SpacePlacementConfiguration":
                        Result = ConfigureSpacePlacement();
                        break;
                    case "CommandAutomaticalyPlaceSpace":
                        Result = AutomaticalyPlaceSpace();
                        break;
                    case "PlaceSpace":
                        Result = PlaceSpace();
                        break;
                    case "CommandDivideSpace":
                        Result = DivideSpace();
                        break;
                    case "CommandCalculateSpecifiedSupplyAirflow":
                        Result = CalculateSpecifiedSupplyAirflow();
                        break;
                    case "CommandCalculateSpecifiedExhaustAirflow":
                        Result = CalculateSpecifiedExhaustAirflow();
                        break;
                    case "PlaceSpaceBySelectedRoom":
                        Result = PlaceSpaceBySelectedRoom();
                        break;
                    case "MatchProperties":
                        Result = MatchProperties();
                        break;
                    case "MatchPropertiesRoom":
                        Result = MatchProperties(BuiltInCategory.OST_Rooms);
                        break;
                    case "MatchPropertiesSpace":
                        Result = MatchProperties(BuiltInCategory.OST_MEPSpaces);
                        break;
                    case "CommandCopyElement":
                        Result = CopyElement();
                        break;
                    case "CommandCopyElementRoom":
                        Result = CopyElement(BuiltInCategory.OST_Rooms);
                        break;
                    case "CommandCopyElementSpace":
                        Result = CopyElement(BuiltInCategory.OST_MEPSpaces);
                        break;
                    case "GeneralParameter":
                        Result = CreateParameters();
                        break;
                    case "SolidSolidCut":
                        Result = SolidSolidCut();
                        break;
                    case "SortMark":
                        Result = SortMark();
                        break;
                    case "CommandConfigForWindowsFloorsDoors":
                        Result = CommandConfiguration();
                        // Unlike the other cases, the three area-calculator commands hide the
                        // progress window after they return.
                        AlvoNo.Revit.Extentions.Utilities.ProgressUtilities.Hide();
                        break;
                    case "CommandUpdateArea":
                        Result = CommandUpdateArea();
                        AlvoNo.Revit.Extentions.Utilities.ProgressUtilities.Hide();
                        break;
                    case "CommandUpdateFloorElevations":
                        Result = CommandUpdateFloorElevations();
                        AlvoNo.Revit.Extentions.Utilities.ProgressUtilities.Hide();
                        break;
                }

                // Commits only on Succeeded; Cancelled and Failed both roll back. When a command
                // committed and restarted the transaction during its run, only the work after the
                // last restart is affected here.
                if (Result == Result.Succeeded)
                {
                    _transaction.Commit();
                }
                else
                {
                    _transaction.RollBack();
                }
            }
            catch (Exception ex)
            {
                // The progress UI is hidden before the error message box opens.
                Revit.Extentions.Utilities.ProgressUtilities.HideCancel();
                Revit.Extentions.Utilities.ProgressUtilities.Hide();

                // A command may leave the transaction committed or not started, for example after
                // a view switch, so RollBack is tried only while it is still open.
                if (_transaction.GetStatus() == TransactionStatus.Started)
                {
                    _transaction.RollBack();
                }

                MessageBox.Show(Ac.Mui.Localization.GetString("messageUnexpectedError") + ex.ToString(), AppDomainUtils.ConfigAppDomain.GetComponentName(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // Reached after normal completion and after a handled exception. Only the global-error
            // return skips it.
            SurveyHelper.InitializeSurvey();
        }

        /// <summary>
        /// Returns the first floor plan whose generating level has the same name as level, compared
        /// case-insensitively through ToLower. Elevation is never compared. Returns null when no
        /// floor plan matches, and level must not be null.
        /// </summary>
        public static View GetViewByLevelNameAndElevation(Document document, Level level)
        {
            View viewPlanFinded = null;

            // Collects ViewPlan elements of the Views category. The loop keeps only those whose
            // ViewType is FloorPlan, so ceiling plans and area plans never match.
            IList<Element> viewsCol = new FilteredElementCollector(document).OfCategory(BuiltInCategory.OST_Views).OfClass(typeof(ViewPlan)).ToElements();
            List<ViewPlan> viewPlansColFiltered = new List<ViewPlan>();

            if (viewsCol != null && viewsCol.Count > 0)
            {
                foreach (Element viewElem in viewsCol)
                {
                    if (viewElem != null && viewElem is ViewPlan && ((ViewPlan)viewElem).ViewType == ViewType.FloorPlan)
                    {
                        ViewPlan addInside = viewElem as ViewPlan;
                        if (addInside != null)
                        {
                            try
                            {
                                viewPlansColFiltered.Add(addInside);
                            }
                            catch (Exception) { }
                        }
                    }
                }
                if (viewPlansColFiltered != null && viewPlansColFiltered.Count > 0)
                {
                    for (int i = 0; i < viewPlansColFiltered.Count; i++)
                    {
                        // For example, a level named "Level 2" matches a plan generated by "LEVEL
                        // 2". Plans without a generating level are skipped.
                        if (viewPlansColFiltered[i] != null && viewPlansColFiltered[i].GenLevel != null && viewPlansColFiltered[i].GenLevel.Name.ToLower().Equals(level.Name.ToLower()))
                        {
                            viewPlanFinded = viewPlansColFiltered[i] as ViewPlan;
                            break;
                        }
                    }
                }
            }

            return viewPlanFinded;
        }

        /// <summary>
        /// Passes the localized command name to AreasCalculator and returns its Configuration
        /// result. The two methods below follow the same pattern for their own calculator actions.
        /// </summary>
        private Result CommandConfiguration()
        {
            AreasCalculator areasCalculator = new AreasCalculator(this.uiApp, Ac.Mui.Localization.GetString("CommandConfigForWindowsFloorsDoors"));
            return areasCalculator.Configuration();
        }

        private Result CommandUpdateArea()
        {
            AreasCalculator areasCalculator = new AreasCalculator(this.uiApp, Ac.Mui.Localization.GetString("CommandUpdateArea"));
            return areasCalculator.CommandUpdateArea();
        }

        private Result CommandUpdateFloorElevations()
        {
            AreasCalculator areasCalculator = new AreasCalculator(this.uiApp, Ac.Mui.Localization.GetString("CommandUpdateFloorElevations"));
            return areasCalculator.CommandUpdateFloorElevations();
        }

        /// <summary>
        /// Opens the general data reader form. OK commits whatever it wrote; any other result rolls
        /// it back.
        /// </summary>
        private Result ReadDataFile()
        {
            Revit.Extentions.Common.Controls.DataReader.DataReaderForm dataReaderForm = new Revit.Extentions.Common.Controls.DataReader.DataReaderForm(uiApp, Ac.Mui.Localization.GetString("CommandDataReaderReader"));

            if (dataReaderForm.ShowDialog() == DialogResult.OK)
            {
                return Result.Succeeded;
            }
            else
            {
                return Result.Cancelled;
            }
        }
        /// <summary>
        /// Divides spaces that reach up to a different level. Spaces come from the selection, or
        /// from a prompted pick when nothing is selected. Spaces without a distinct upper limit are
        /// discarded, and if none remain the user is asked to pick again. SpaceDivisionInvokation
        /// does the division, and a confirmation dialog decides commit or rollback.
        /// </summary>
        private Result DivideSpace()
        {
            Document document = uiApp.ActiveUIDocument.Document;
            UIDocument uiDoc = new UIDocument(document);
            List<Element> selectedElements = SelectionUtils.GetSelectionElements(uiApp.ActiveUIDocument);
            List<Space> inSmesSpaces = new List<Space>();
            bool pickObject = false;

            // Selected elements that are not spaces are dropped silently. A selection with no
            // spaces leaves the list empty, which triggers the upper-limit message below instead
            // of a pick.
            if (selectedElements.Count > 0)
            {
                foreach (Element elem in selectedElements)
                {
                    if (elem is Space)
                    {
                        inSmesSpaces.Add(elem as Space);
                    }
                }
            }
            else
            {
                pickObject = true;
            }

            while (true)
            {
                if (pickObject)
                {
                    Reference reference = null;
                    RAS.GlobalParameters.SpaceSelectionFilter filter = new RAS.GlobalParameters.SpaceSelectionFilter();

                    // Cancel on the prompt, Escape during the pick and any other pick failure all
                    // return Cancelled.
                    if (MessageBox.Show(Ac.Mui.Localization.GetString("messageSelectSpace"), AppDomainUtils.ConfigAppDomain.GetComponentName(), MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.OK)
                    {
                        try
                        {

                            SelectionUtils.ClearSelection(uiApp.ActiveUIDocument);
                            reference = uiApp.ActiveUIDocument.Selection.PickObject(ObjectType.Element, filter);
                            Element elem = document.GetElement(reference);
                            if (elem != null)
                            {
                                inSmesSpaces.Add(elem as Space);
                                pickObject = false;
                            }

                        }
                        catch
                        {
                            return Result.Cancelled;
                        }
                    }

                    else
                    {
                        return Result.Cancelled;
                    }
                }

                // Removes spaces whose upper limit is missing or equals their own level. After
                // each removal i is set to -1, so the scan restarts at index 0. For example, [A
                // without a limit, B on level 1 with upper level 2, C with upper = own level]
                // removes A, restarts, keeps B and removes C, leaving [B].
                for (int i = 0; i < inSmesSpaces.Count; i++)
                {
                    if (inSmesSpaces[i].UpperLimit == null ||
                        (inSmesSpaces[i].UpperLimit != null && inSmesSpaces[i].UpperLimit.Id.IntOrLong() == inSmesSpaces[i].LevelId.IntOrLong()))
                    {
                        inSmesSpaces.RemoveAt(i);
                        i = -1;
                    }
                }

                // With nothing left to divide, OK asks for a new pick and anything else cancels.
                if (inSmesSpaces.Count == 0)
                {
                    if (MessageBox.Show(Ac.Mui.Localization.GetString("messageSpaceWithoutUpperLimit"), AppDomainUtils.ConfigAppDomain.GetComponentName(), MessageBoxButtons.OKCancel, MessageBoxIcon.Information) != DialogResult.OK)
                    {
                        return Result.Cancelled;
                    }

                    pickObject = true;
                    continue;
                }
                else
                {
                    break;
                }
            }

            try
            {
                int numberOfSpaces = 0;
                bool haveMoreSpacesForOneUpperLimit = false;

                // numberOfSpaces is filled by reference. A false return from the division ends
                // Cancelled, and so does any exception.
                if (Revit.RAS.Functions.CommonFunctions.SpaceDivisionInvokation(document, inSmesSpaces, ref numberOfSpaces, ref haveMoreSpacesForOneUpperLimit))
                {
                    // For example, dividing 2 spaces into 5 formats the message with "5" and "2".
                    // OK commits the division and Cancel rolls it back.
                    if (MessageBox.Show(string.Format(Ac.Mui.Localization.GetString("messageConfirDivisionOfSpace"), numberOfSpaces.ToString(), inSmesSpaces.Count.ToString()), AppDomainUtils.ConfigAppDomain.GetComponentName(), MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                    {
                        return Result.Succeeded;
                    }
                    else
                    {
                        return Result.Cancelled;
                    }
                }

                else
                {
                    return Result.Cancelled;
                }
            }
            catch
            {
                return Result.Cancelled;
            }
        }
        /// <summary>
        /// Opens the element form without a controller or category restriction and with an empty
        /// settings name. It uses the same Refresh loop as the other form-based commands.
        /// </summary>
        private Result Filter()
        {
            AlvoNo.Revit.Extentions.Common.Controls.MODIFY2_TEST form = new AlvoNo.Revit.Extentions.Common.Controls.MODIFY2_TEST();
            form.ShowDialog(uiApp, "");
            while (true)
            {
                if (form.ExitCode == FormExitCodes.Refresh)
                {
                    SelectionUtils.PickOne(uiApp.ActiveUIDocument);
                    form.ExitCode = FormExitCodes.OnClosing;
                    form.ShowDialog();
                }
                else
                {
                    break;
                }
            }
            if (form.DialogResult == DialogResult.OK)
            {
                return Result.Succeeded;
            }
            else
            {
                return Result.Cancelled;
            }
        }
        /// <summary>
        /// Opens the general parameter creator on the installed library and returns Succeeded on
        /// OK.
        /// </summary>
        private Result CreateParameters()
        {
            string metric = "Metric";
            // Always uses the Metric subfolder, whatever the document's display unit system,
            // unlike the other library lookups in this class.
            string libraLocation = Path.Combine(Revit.Extentions.Utilities.LibraryUtilities.GetInstalledLibraryLocation(CurrentComponent.InstalledComponent?.LibraryLocation), metric);
            Revit.Extentions.Common.Controls.DataReader.GeneralParameterCreatorForm gpCreatorWindow = new AlvoNo.Revit.Extentions.Common.Controls.DataReader.GeneralParameterCreatorForm(uiApp, Ac.Mui.Localization.GetString("commandCreateParametes"), libraLocation, string.Empty, true, true);
            gpCreatorWindow.SharedParametersGroupName = AppDomainUtils.ConfigAppDomain.GetComponentName();
            gpCreatorWindow.DisableButtons = true;
            gpCreatorWindow.InsertOnlyYellowFieldsToConfigure = true;

            if (gpCreatorWindow.ShowDialog() == DialogResult.OK)
            {
                return Result.Succeeded;
            }
            else
            {
                return Result.Cancelled;
            }
        }
        /// <summary>
        /// Shows the area placement configuration and returns Succeeded whatever the dialog result,
        /// so anything the form wrote is committed.
        /// </summary>
        private Result Configuration()
        {
            Forms.AreasInsertConfigurationForm formconfig = new Forms.AreasInsertConfigurationForm();
            formconfig.Text = Ac.Mui.Localization.GetString("AreaPlacementConfigurationForm");
            formconfig.uiApp = uiApp;
            formconfig.ShowDialog();

            return Result.Succeeded;
        }
        /// <summary>
        /// Inserts areas for rooms using the stored default rules. It needs a non-gross area plan.
        /// Rooms come from the selection or, when none are selected, from the view's level. Every
        /// path returns Succeeded, including a failed view check.
        /// </summary>
        private Result InsertAreasFromDefaultSettings()
        {
            if (IsAreaPlanAndNotGross())
            {
                List<Room> selectedRooms = GetSelectedRooms();
                if (selectedRooms.Count == 0)
                {
                    selectedRooms = GetAllRoomsInActiveView();
                }
                if (selectedRooms.Count > 0)
                {
                    // uiApp is handed to AreaCreationManager through a static field, set before
                    // the manager is created.
                    AlvoNo.Revit.RAS.Classes.AreaCreationManager.uiApp = uiApp;
                    // Reads the stored rules. A null result creates the default configuration and
                    // reads it again; if it is still null, no areas are inserted.
                    AlvoNo.Revit.RAS.Forms.RulesParametrsSerializationInfo rulesFpam = (AlvoNo.Revit.RAS.Forms.RulesParametrsSerializationInfo)AppDomainUtils.ApplicationData.DeserializeXml(typeof(AlvoNo.Revit.RAS.Forms.RulesParametrsSerializationInfo), AlvoNo.Revit.RAS.Forms.PreselectedRulesXML.xmlFileName, true);

                    if (rulesFpam == null)
                    {
                        Forms.AreasInsertConfigurationForm.InitializeDefaultConfiguration();
                        rulesFpam = (AlvoNo.Revit.RAS.Forms.RulesParametrsSerializationInfo)AppDomainUtils.ApplicationData.DeserializeXml(typeof(AlvoNo.Revit.RAS.Forms.RulesParametrsSerializationInfo), AlvoNo.Revit.RAS.Forms.PreselectedRulesXML.xmlFileName, true);
                    }
                    if (rulesFpam != null)
                    {
                        AlvoNo.Revit.RAS.Forms.AreasInsertConfigurationForm.GetDefaultConfiguration(rulesFpam);
                        AlvoNo.Revit.RAS.Classes.AreaCreationManager areaManager = new AlvoNo.Revit.RAS.Classes.AreaCreationManager();
                        ElementSet areasElementSet = new ElementSet();

                        areaManager.InsertAreas(selectedRooms, areasElementSet);
                    }
                }
            }
            return Result.Succeeded;
        }
        /// <summary>
        /// Returns the rooms on the active view's generating level. A view without a generating
        /// level returns an empty list, not all rooms.
        /// </summary>
        private List<Room> GetAllRoomsInActiveView()
        {
            View activeView = uiApp.ActiveUIDocument.ActiveView;
            List<Room> roomsCol = new List<Room>();
            if (activeView.GenLevel != null)
            {
                ElementLevelFilter levelFilter = new ElementLevelFilter(activeView.GenLevel.Id);
                roomsCol = new FilteredElementCollector(uiApp.ActiveUIDocument.Document).WherePasses(
                    new RoomFilter()).WherePasses(levelFilter).ToElements().Cast<Room>().ToList();
            }
            return roomsCol;
        }
        /// <summary>
        /// Returns the rooms in the current selection, tested by runtime type; other elements are
        /// ignored.
        /// </summary>
        private List<Room> GetSelectedRooms()
        {
            List<Room> roomsCol = new List<Room>();
            List<Element> elemCol = SelectionUtils.GetSelectionElements(this.uiApp.ActiveUIDocument);
            foreach (Element elem in elemCol)
            {
                if (elem is Room)
                {
                    roomsCol.Add(elem as Room);
                }
            }
            return roomsCol;
        }
        /// <summary>
        /// True only for an area plan whose area scheme is not the gross building area scheme.
        /// Every false path shows the same please-select-area-plan message, so callers show none of
        /// their own.
        /// </summary>
        private bool IsAreaPlanAndNotGross()
        {
            View viewPlan = uiApp.ActiveUIDocument.ActiveView;
            if (viewPlan is ViewPlan && viewPlan.ViewType == ViewType.AreaPlan)
            {
                ViewPlan v = viewPlan as ViewPlan;
                if (v.AreaScheme != null)
                {
                    if (v.AreaScheme.IsGrossBuildingArea)
                    {
                        MessageBox.Show(Ac.Mui.Localization.GetString("messagePleaseSelectAreaPlanView"), AppDomainUtils.ConfigAppDomain.GetComponentName(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return false;
                    }
                    return true;
                }
            }
            MessageBox.Show(Ac.Mui.Localization.GetString("messagePleaseSelectAreaPlanView"), AppDomainUtils.ConfigAppDomain.GetComponentName(), MessageBoxButtons.OK, MessageBoxIcon.Information);
            return false;
        }
        /// <summary>
        /// Copies parameters from a reference room or space onto further elements picked one by
        /// one. The reference is a single valid preselected element or a pick limited by bic.
        /// Targets are picked with the combined room/space filter. Picking continues until the user
        /// escapes, and the user then chooses whether the copied values stay.
        /// </summary>
        private Result MatchProperties(BuiltInCategory? bic = null)
        {
            bool wasModified = false;
            try
            {
                View activeView = uiApp.ActiveUIDocument.ActiveView;
                Document document = uiApp.ActiveUIDocument.Document;
                UIDocument uiDoc = new UIDocument(document);
                Element referenceElement = null;
                Element choosenElement = null;
                Reference reference = null;
                bool selectReferenceElem = true;

                List<Element> selectedElements = SelectionUtils.GetSelectionElements(uiApp.ActiveUIDocument);

                // As in CopyElement, a single valid preselected element becomes the reference. An
                // invalid one shows a message and the prompt follows.
                if (selectedElements.Count == 1)
                {
                    foreach (Element elem in selectedElements)
                    {
                        if (elem != null)
                        {
                            if (!this.CheckForValidElement(elem, bic))
                            {
                                selectReferenceElem = true;
                            }
                            else
                            {
                                selectReferenceElem = false;
                                referenceElement = elem;
                            }
                        }
                        else
                        {
                            selectReferenceElem = true;
                        }
                    }
                }

                RAS.GlobalParameters.RoomSpaceSelectionFilter filter = new RAS.GlobalParameters.RoomSpaceSelectionFilter();

                while (true)
                {
                    // After a valid reference, control stays in the inner target loop until a
                    // return or an exception. This prompt therefore runs again only after an
                    // invalid reference pick.
                    if (selectReferenceElem)
                    {
                        string displayMessage = Ac.Mui.Localization.GetString("messageSelectReferenceElement");
                        if (bic != null)
                        {
                            if (bic == BuiltInCategory.OST_Rooms)
                            {
                                displayMessage = Ac.Mui.Localization.GetString("messageSelectReferenceElementRoom");
                            }
                            else if (bic == BuiltInCategory.OST_MEPSpaces)
                            {
                                displayMessage = Ac.Mui.Localization.GetString("messageSelectReferenceElementSpace");
                            }
                        }
                        // Cancel on the reference prompt returns Succeeded; nothing has been
                        // copied at that point.
                        if (MessageBox.Show(displayMessage, AppDomainUtils.ConfigAppDomain.GetComponentName(), MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.OK)
                        {
                            if (bic == null)
                            {
                                reference = uiDoc.Selection.PickObject(ObjectType.Element, filter);
                            }
                            else
                            {
                                if (bic == BuiltInCategory.OST_MEPSpaces)
                                {
                                    reference = uiDoc.Selection.PickObject(ObjectType.Element, new RAS.GlobalParameters.SpaceSelectionFilter());
                                }
                                else if (bic == BuiltInCategory.OST_Rooms)
                                {
                                    reference = uiDoc.Selection.PickObject(ObjectType.Element, new RAS.GlobalParameters.RoomSelectionFilter());
                                }
                                else
                                {
                                    reference = uiDoc.Selection.PickObject(ObjectType.Element, filter);
                                }
                            }
                            referenceElement = document.GetElement(reference);

                            // An invalid reference shows CheckForValidElement's message and
                            // repeats the prompt.
                            if (!this.CheckForValidElement(referenceElement, bic))
                            {
                                continue;
                            }
                        }

                        else
                        {
                            return Result.Succeeded;
                        }
                    }

                    // Cancel here returns Cancelled before any target is picked.
                    if (MessageBox.Show(Ac.Mui.Localization.GetString("messageSelectElementObjectToChange"), AppDomainUtils.ConfigAppDomain.GetComponentName(), MessageBoxButtons.OKCancel, MessageBoxIcon.Information) != DialogResult.OK)
                    {
                        return Result.Cancelled;
                    }
                    while (true)
                    {
                        // Targets use the combined room/space filter even when bic is set, so
                        // CheckForValidElement rejects targets of the wrong kind with a message.
                        reference = uiDoc.Selection.PickObject(ObjectType.Element, filter);
                        choosenElement = document.GetElement(reference);
                        if (this.CheckForValidElement(choosenElement, bic))
                        {
                            // The reference and the target belong to different categories, such as
                            // a room and a space. OK picks another target; Cancel returns
                            // Succeeded and keeps the copies made so far.
                            if (choosenElement != null && referenceElement != null && choosenElement.Category.Id.IntOrLong() != referenceElement.Category.Id.IntOrLong())
                            {
                                if (MessageBox.Show(string.Format(Ac.Mui.Localization.GetString("messageNotSameCategory"), referenceElement.Category.Name, choosenElement.Category.Name), AppDomainUtils.ConfigAppDomain.GetComponentName(), MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.OK)
                                {
                                    continue;
                                }

                                else
                                {
                                    return Result.Succeeded;
                                }
                            }

                            else if (referenceElement == null || choosenElement == null)
                            {
                                break;
                            }
                            // Same-category targets receive the reference's values. wasModified
                            // makes the catch ask before keeping them.
                            SpatialElementUtils.MatchSpaceRoomParameters(referenceElement, choosenElement);
                            wasModified = true;
                        }
                    }

                }

            }
            catch
            {

                // Every exception, Escape during a pick included, ends here. With changes made,
                // Yes commits and No rolls back. Without changes the result is Cancelled.
                if (wasModified)
                {
                    if (MessageBox.Show(Ac.Mui.Localization.GetString("messageApplyChanges"), AppDomainUtils.ConfigAppDomain.GetComponentName(), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                    {
                        return Result.Succeeded;
                    }
                    else
                    {
                        return Result.Cancelled;
                    }
                }
                else
                {
                    return Result.Cancelled;
                }
            }
        }
        /// <summary>
        /// Accepts only rooms or spaces, and only the bic category when bic is given. Null elements
        /// and elements without a category fail silently; every other failure shows a message. For
        /// example, bic OST_Rooms with a space picked fails with the rooms-only message, and bic
        /// null with a wall picked fails with the generic room/space message.
        /// </summary>
        private bool CheckForValidElement(Element element, BuiltInCategory? bic = null)
        {
            if (element == null)
            {
                return false;
            }
            if (element != null && element.Category == null)
            {
                return false;
            }
            if (element != null && element.Category != null)
            {
                if (element.Category.Id.IntOrLong() != (long)BuiltInCategory.OST_Rooms && element.Category.Id.IntOrLong() != (long)BuiltInCategory.OST_MEPSpaces)
                {
                    string displayMessage = Ac.Mui.Localization.GetString("messagePleaseSelectOnlyRoomSpace");
                    // For an element that is neither room nor space, a set bic replaces the
                    // generic message with the category-specific one. A bic other than rooms or
                    // spaces keeps the generic text.
                    if (bic != null && element.Category.Id.IntOrLong() != (long)bic)
                    {
                        if (bic != null)
                        {
                            switch (bic)
                            {
                                case BuiltInCategory.OST_MEPSpaces:
                                    displayMessage = Ac.Mui.Localization.GetString("messagePleaseSelectOnlySpace");
                                    break;
                                case BuiltInCategory.OST_Rooms:
                                    displayMessage = Ac.Mui.Localization.GetString("messagePleaseSelectOnlyRoom");
                                    break;
                            }
                        }
                    }
                    MessageBox.Show(displayMessage, AppDomainUtils.ConfigAppDomain.GetComponentName(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
                else if (bic != null && element.Category.Id.IntOrLong() != (long)bic)
                {
                    // This branch handles a room or space of the wrong kind for bic. For a bic
                    // without a case here, the message text stays empty.
                    string displayMessage = "";
                    if (bic != null)
                    {
                        switch (bic)
                        {
                            case BuiltInCategory.OST_MEPSpaces:
                                displayMessage = Ac.Mui.Localization.GetString("messagePleaseSelectOnlySpace");
                                break;
                            case BuiltInCategory.OST_Rooms:
                                displayMessage = Ac.Mui.Localization.GetString("messagePleaseSelectOnlyRoom");
                                break;
                        }
                    }
                    MessageBox.Show(displayMessage, AppDomainUtils.ConfigAppDomain.GetComponentName(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Opens the element form limited to rooms, spaces and/or areas. bic selects one category
        /// id; null or any other value allows all three. The selection is first reduced to elements
        /// of the allowed categories, and the form's OK decides commit or rollback.
        /// </summary>
        private Result ModifyElements(BuiltInCategory? bic = null)
        {
            if (!enableMultipleCategories && this.IsMultipleCategoriesSelected())
            {
                return Result.Cancelled;
            }

            HashSet<long> categoryIds = new HashSet<long>();

            // The ids follow the cases: -2003600 for OST_MEPSpaces, -2003200 for OST_Areas and
            // -2000160 for OST_Rooms.
            if (bic != null)
            {
                switch (bic)
                {
                    case BuiltInCategory.OST_MEPSpaces:
                        categoryIds.Add(-2003600);
                        break;
                    case BuiltInCategory.OST_Areas:
                        categoryIds.Add(-2003200);
                        break;
                    case BuiltInCategory.OST_Rooms:
                        categoryIds.Add(-2000160);
                        break;
                    default:
                        categoryIds.Add(-2003200);
                        categoryIds.Add(-2000160);
                        categoryIds.Add(-2003600);
                        break;
                }
            }
            else
            {
                categoryIds.Add(-2003200);
                categoryIds.Add(-2000160);
                categoryIds.Add(-2003600);
            }
            List<Element> selectedElements = SelectionUtils.GetSelectionElements(this.uiApp.ActiveUIDocument);
            // Selected elements outside the allowed categories are dropped. If none remain, the
            // selection is left cleared.
            if (this.uiApp != null && this.uiApp.ActiveUIDocument != null && selectedElements != null && !CollectionUtils.IsNullOrEmptyIList(selectedElements))
            {
                List<Element> mySelElements = new List<Element>();
                foreach (Element elem in selectedElements)
                {
                    if (elem != null && elem.Category != null && elem.Category.Id != null && categoryIds.Contains(elem.Category.Id.IntOrLong()))
                    {
                        mySelElements.Add(elem);
                    }
                }
                SelectionUtils.ClearSelection(this.uiApp.ActiveUIDocument);
                if (mySelElements != null && mySelElements.Count > 0)
                {
                    SelectionUtils.SelectElements(this.uiApp.ActiveUIDocument, mySelElements);
                }
            }

            AlvoNo.Revit.Extentions.Common.Controls.MODIFY2_TEST form = new AlvoNo.Revit.Extentions.Common.Controls.MODIFY2_TEST(false, true, "", "");
            
            // A failure while enabling the shared-parameter menu item is ignored, and the form
            // opens without it.
            try
            {
                form.elementBrowser.IncludeSharedParametersCreationMenuItem = true;
            }
            catch
            {
            }

            form.BidLibraryLocation = Revit.Extentions.Utilities.LibraryUtilities.GetLibraryLocation(this._doc.DisplayUnitSystem, Revit.Extentions.Utilities.LibraryUtilities.GetInstalledLibraryLocation(CurrentComponent.InstalledComponent?.LibraryLocation), false);

            AlvoNo.Revit.RAS.ModifyController.Modify2CommonCommandsForAreas modify2CommonCommands = new Revit.RAS.ModifyController.Modify2CommonCommandsForAreas("");
            form.FormController = modify2CommonCommands;
            form.CategoryIds = categoryIds;
            if (!enableMultipleCategories)
            {
                form.DissablePickCategoriesButton(true);
            }
            form.Text = Ac.Mui.Localization.GetString("FormModifyElements");
            form.elementBrowser.labelNumberOfRows.Text = Ac.Mui.Localization.GetString("lableNumberofEements", "Number of Elements:");
            form.ShowDialog(uiApp, "");
            while (true)
            {
                if (form.ExitCode == FormExitCodes.Refresh)
                {
                    SelectionUtils.PickOne(uiApp.ActiveUIDocument);
                    form.ExitCode = FormExitCodes.OnClosing;
                    form.ShowDialog();
                }
                else
                {
                    break;
                }
            }
            if (form.DialogResult == DialogResult.OK)
            {
                return Result.Succeeded;
            }
            else
            {
                return Result.Cancelled;
            }
        }
        /// <summary>
        /// Compares each selected element's category with the first category found, ignoring
        /// elements without a category. On the first mismatch it shows the multiple-categories
        /// message and returns true. An empty or single-category selection returns false.
        /// </summary>
        public bool IsMultipleCategoriesSelected()
        {
            Category category = null;
            foreach (Element elem in SelectionUtils.GetSelectionElements(this.uiApp.ActiveUIDocument))
            {
                if (elem != null && elem.Category != null)
                {
                    if (category == null)
                    {
                        category = elem.Category;
                    }
                    else
                    {
                        if (category.Id != elem.Category.Id)
                        {
                            MessageBox.Show(Ac.Mui.Localization.GetString("messageBoxMultipleCategoriesSelected"), AppDomainUtils.ConfigAppDomain.GetComponentName(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return true;
                        }
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Places spaces for chosen rooms. Rooms come from the current selection, or the user picks
        /// one when nothing is selected. As in AutomaticalyPlaceSpace, the data-reader file is used
        /// when the region, the setting and the HVAC ids allow it; otherwise PlaceSpaceFromProject
        /// creates one space per room.
        /// </summary>
        private Result PlaceSpaceBySelectedRoom()
        {
            RAS.GlobalParameters.ParametersMappingData parameterMappingData = RAS.GlobalParameters.GlobalParameters.GetParameterMappingData(uiApp.ActiveUIDocument.Document.DisplayUnitSystem);
            View activeView = uiApp.ActiveUIDocument.ActiveView;
            Document document = uiApp.ActiveUIDocument.Document;
            UIDocument uiDoc = new UIDocument(document);
            List<Document> linkedDocuments = DocumentUtils.GetAllDocuments(document);
            if (uiDoc != null)
            {
                List<Element> selectedRoomsCollection = new List<Element>();

                // Repeats until at least one room is collected. A selection without rooms is
                // cleared at the end of the pass, so the next pass prompts for a pick.
                while (true)
                {
                    if (uiDoc.Selection != null && uiDoc.Selection.GetElementIds().Count == 0)
                    {

                        if (MessageBox.Show(Ac.Mui.Localization.GetString("messagePleaseSelectRoom"), AppDomainUtils.ConfigAppDomain.GetComponentName(), MessageBoxButtons.OKCancel, MessageBoxIcon.Information) != DialogResult.OK)
                        {
                            return Result.Cancelled;
                        }

                        while (true)
                        {
                            try
                            {
                                // This pick has no filter. A non-room shows the rooms-only message
                                // and is picked again. Escape returns Cancelled, and any other
                                // failure shows the prompt text and retries.
                                Reference reference = uiDoc.Selection.PickObject(ObjectType.Element);
                                Element elem = document.GetElement(reference);

                                if (!this.CheckIfElementIsRoom(elem))
                                {
                                    continue;
                                }
                                SelectionUtils.SelectElement(uiDoc, elem, true);
                                selectedRoomsCollection.Add(elem);
                            }
                            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
                            {
                                return Result.Cancelled;
                            }
                            catch
                            {
                                MessageBox.Show(Ac.Mui.Localization.GetString("messagePleaseSelectRoom"), AppDomainUtils.ConfigAppDomain.GetComponentName(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                                continue;
                            }
                            break;
                        }
                    }
                    else
                    {
                        // With an existing selection, rooms are taken silently (showMessage false)
                        // and other elements are ignored.
                        List<Element> selectedElements = SelectionUtils.GetSelectionElements(uiDoc);
                        foreach (Element elem in selectedElements)
                        {
                            if (this.CheckIfElementIsRoom(elem, false))
                            {
                                selectedRoomsCollection.Add(elem);
                            }
                        }
                    }
                    if (selectedRoomsCollection != null && selectedRoomsCollection.Count > 0)
                    {
                        break;
                    }
                    SelectionUtils.ClearSelection(uiDoc);
                }
                // The final set of rooms becomes the UI selection before space insertion starts.
                SelectionUtils.SelectElements(uiDoc, selectedRoomsCollection, true);

                bool spaceFromProject = true;
                List<Element> spacesCollection = CollectorUtils.GetElementsFromDocument<Space>(uiApp.ActiveUIDocument.Document, typeof(SpatialElement));
                if (spacesCollection != null && spacesCollection.Count > 0)
                {
                    Revit.RAS.Forms.DataLoadConfigurationFields dataLoadConfigurationFields = Revit.RAS.Functions.CommonFunctions.GetDataLoadConfigurationSettings();
                    if (dataLoadConfigurationFields != null)
                    {
                        spaceFromProject = !dataLoadConfigurationFields.SpaceFromProject;
                    }
                }

                Dictionary<string, List<Room>> roomsWithHvacIdCollection = new Dictionary<string, List<Room>>();

                // Only the collected rooms are examined here, whereas AutomaticalyPlaceSpace scans
                // the whole document.
                Forms.CommonFunctions.ExtractRoomsWithHvacId(ref roomsWithHvacIdCollection, selectedRoomsCollection, parameterMappingData, true);

                if (RAS.GlobalParameters.GlobalParameters.CheckIfCurrentRegionIsSupported() && spaceFromProject && roomsWithHvacIdCollection != null && roomsWithHvacIdCollection.Count > 0)
                {
                    string initialDirectory = string.Empty;
                    string initialFile = string.Empty;

                    if (Revit.RAS.Functions.CommonFunctions.GetInitialDirectoryAndFile(uiApp.ActiveUIDocument.Document.DisplayUnitSystem, "Space_Types.PN_14.pg_mechanical_loads.OST_MEPSpaces.txt", "Space_Types", "Space Types", ref initialDirectory, ref initialFile))
                    {
                        Revit.RAS.Forms.InsertSpacesDataReaderForm insertSpacesDataReaderForm = new Revit.RAS.Forms.InsertSpacesDataReaderForm(uiApp, Ac.Mui.Localization.GetString("commandPlaceSpace"), initialDirectory, initialFile, Ac.Mui.Localization.GetString("commandSpacePlacementConfiguration"), "SpacePlacementConfiguration.xml", true, true);
                        insertSpacesDataReaderForm.DisableButtons = true;
                        insertSpacesDataReaderForm.parameterMappingData = parameterMappingData;

                        string sharedParametersGroupName = AppDomainUtils.ConfigAppDomain.GetComponentName();
                        if (string.IsNullOrEmpty(sharedParametersGroupName))
                        {
                            sharedParametersGroupName = CurrentComponent.Component.DisplayName;
                        }
                        insertSpacesDataReaderForm.SharedParametersGroupName = sharedParametersGroupName;
                        insertSpacesDataReaderForm.InvokeDataTableInitializationForInitialFileInDataReader();

                        string parameterName = Revit.RAS.Forms.RoomSpaceGlobalParameters.parameterName_HVACId;

                        if (parameterMappingData != null && parameterMappingData.ContainsByToolTipName(Revit.RAS.Forms.RoomSpaceGlobalParameters.parameterName_HVACId))
                        {
                            parameterName = parameterMappingData.GetParameterMapedDataByToolTipName(Revit.RAS.Forms.RoomSpaceGlobalParameters.parameterName_HVACId).Name;
                        }

                        if (insertSpacesDataReaderForm.dataReader.dataTable.Columns.Contains(parameterName))
                        {
                            bool haveMoreElementsOnUpper = false;
                            // The total adds the spaces the form inserted for rooms without an
                            // HVAC id to the count returned for matched rooms.
                            // haveMoreElementsOnUpper adds the linked-document hint to the
                            // message.
                            int numberOfInsertedRooms = insertSpacesDataReaderForm.InsertSpacesBySelectedRooms(ref haveMoreElementsOnUpper, false) + insertSpacesDataReaderForm.InsertedSpacesWithoutHvac;

                            string resultMessage = string.Format(Ac.Mui.Localization.GetString("messageInsertedSpacesBySelectedRooms"), selectedRoomsCollection.Count.ToString(), numberOfInsertedRooms.ToString());

                            if (haveMoreElementsOnUpper)
                            {
                                resultMessage = resultMessage + "\n" + Ac.Mui.Localization.GetString("messagePleaseCheckYourLinkedDocumentProperties");
                            }

                            if (MessageBox.Show(resultMessage, AppDomainUtils.ConfigAppDomain.GetComponentName(), MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.OK)
                            {
                                return Result.Succeeded;
                            }
                            else
                            {
                                return Result.Cancelled;
                            }
                        }
                        else
                        {
                            // A data table without the HVAC id column falls back to one space per
                            // collected room.
                            return PlaceSpaceFromProject(selectedRoomsCollection);
                        }

                    }
                    else
                    {
                        return Result.Cancelled;
                    }
                }
                else
                {
                    return PlaceSpaceFromProject(selectedRoomsCollection);
                }

            }
            return Result.Cancelled;
        }
        /// <summary>
        /// Creates one space per room in selectedRoomsCollection, with no phase filter and no
        /// progress bar. It then shows the log and a summary: OK commits and Cancel rolls back.
        /// </summary>
        private Result PlaceSpaceFromProject(List<Element> selectedRoomsCollection)
        {
            Revit.Extentions.Common.LoggerByDataTable.Init(false, false, false);
            int numberOfInsertedSpaces = 0;

            List<DocumentInfo> allDocumentInformationData = DocumentInfo.GetAllDocumentsInformation(this._doc, false);
            bool checkBoundingElements = false;
            bool haveLinkedDocuments = false;
            // Only used to learn whether links exist; the list is cleared at once.
            List<Document> linkedDocuments = DocumentUtils.GetLinkedDocuments(this._doc);

            if (linkedDocuments != null && linkedDocuments.Count > 0)
            {
                haveLinkedDocuments = true;
                linkedDocuments.Clear();
            }

            foreach (Element elem in selectedRoomsCollection)
            {
                if (elem != null)
                {
                    Room room = elem as Room;
                    if (room != null)
                    {
                        if (haveLinkedDocuments && !checkBoundingElements)
                        {
                            checkBoundingElements = Revit.RAS.Functions.CommonFunctions.CheckIfRoomBoundingForElementIsSet(allDocumentInformationData, checkBoundingElements, room);
                        }
                        // The running count is passed in and returned, as in PlaceSpaceByProject.
                        numberOfInsertedSpaces = RAS.Forms.CommonFunctions.PlaceSpaceForRoom(this.uiApp, numberOfInsertedSpaces, room, allDocumentInformationData);
                    }
                }
            }
            Revit.Extentions.Utilities.ProgressUtilities.HideCancel();
            Revit.Extentions.Utilities.ProgressUtilities.Hide();
            Revit.Extentions.Common.LoggerByDataTable.Show(true);
            Revit.Extentions.Common.LoggerByDataTable.Dispose();
            // For example, 3 rooms collected and 2 spaces inserted give the message "3" and "2".
            string infoText = string.Format(Ac.Mui.Localization.GetString("messageInsertedSpacesBySelectedRooms"), selectedRoomsCollection.Count.ToString(), numberOfInsertedSpaces.ToString());
            if (checkBoundingElements)
            {
                infoText = infoText + "\n" + Ac.Mui.Localization.GetString("messagePleaseCheckYourLinkedDocumentProperties");
            }

            if (MessageBox.Show(infoText, AppDomainUtils.ConfigAppDomain.GetComponentName(), MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.OK)
            {
                return Result.Succeeded;
            }
            else
            {
                return Result.Cancelled;
            }
        }

        /// <summary>
        /// True only for elements of the rooms category. Null and uncategorised elements fail
        /// silently. Other categories fail with the rooms-only message unless showMessage is false.
        /// </summary>
        private bool CheckIfElementIsRoom(Element element, bool showMessage = true)
        {
            if (element == null)
            {
                return false;
            }
            if (element != null && element.Category == null)
            {
                return false;
            }
            if (element != null && element.Category != null && element.Category.Id.IntOrLong() != (long)BuiltInCategory.OST_Rooms)
            {
                if (showMessage)
                {
                    MessageBox.Show(Ac.Mui.Localization.GetString("messagePleaseSelectOnlyRoom"), AppDomainUtils.ConfigAppDomain.GetComponentName(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                return false;
            }
            return true;
        }
        /// <summary>
        /// Revit will not switch the active view while a transaction is open, so the outer
        /// transaction is committed first. It is restarted whenever it is no longer open, so that
        /// later steps still have an open transaction to write into.
        /// </summary>
        private void SetViewForSpaceInsertion(Level insertionLevel)
        {
            if (_transaction.GetStatus() == TransactionStatus.Started)
            {
                _transaction.Commit();
            }

            try
            {
                // The plan is found by level name through GetViewByLevelNameAndElevation. Any
                // failure to find or activate it is ignored.
                View viewByLeveLName = GetViewByLevelNameAndElevation(_doc, insertionLevel);
                uiApp.ActiveUIDocument.ActiveView = viewByLeveLName;
            }
            catch
            {
            }

            if (_transaction.GetStatus() != TransactionStatus.Started)
            {
                _transaction.Start(CurrentPackage.Package.DisplayName);
            }
        }
        /// <summary>
        /// Places rooms at picked points in a floor or area plan. The data-load setting selects one
        /// of two modes: values from a room-types data file through InsertRoomsDataReaderForm, or
        /// copies of an existing room chosen in the element form. In both modes a picked point may
        /// replace a room already there. When an insertion lands on another level, the outer
        /// transaction is committed and restarted so the view can follow.
        /// </summary>
        private Result PlaceRooms()
        {
            View activeView = uiApp.ActiveUIDocument.ActiveView;
            Document document = uiApp.ActiveUIDocument.Document;
            UIDocument uiDoc = new UIDocument(document);
            List<Document> linkedDocuments = DocumentUtils.GetAllDocuments(document);

            if (activeView != null && (activeView.ViewType == ViewType.FloorPlan || activeView.ViewType == ViewType.AreaPlan))
            {
                bool wasModified = false;
                bool spaceFromProject = true;
                List<Element> roomsCollection = CollectorUtils.GetElementsFromDocument<Room>(uiApp.ActiveUIDocument.Document, typeof(SpatialElement));
                if (roomsCollection != null && roomsCollection.Count > 0)
                {
                    Revit.RAS.Forms.DataLoadConfigurationFields dataLoadConfigurationFields = Revit.RAS.Functions.CommonFunctions.GetDataLoadConfigurationSettings();
                    if (dataLoadConfigurationFields != null)
                    {
                        // Reads RoomFromProject despite the variable's name; a true setting
                        // selects the element-form branch. Without rooms in the project the
                        // setting is not read, and the data-file branch is used.
                        spaceFromProject = !dataLoadConfigurationFields.RoomFromProject;
                    }
                }
                Revit.RAS.GlobalParameters.ParametersMappingData parameterMappingData = Revit.RAS.GlobalParameters.GlobalParameters.GetParameterMappingData(uiApp.ActiveUIDocument.Document.DisplayUnitSystem);
                if (spaceFromProject)
                {
                    string initialDirectory = string.Empty;
                    string initialFile = string.Empty;

                    // A missing room-types file returns Cancelled before the form is shown.
                    if (Revit.RAS.Functions.CommonFunctions.GetInitialDirectoryAndFile(uiApp.ActiveUIDocument.Document.DisplayUnitSystem, "Room_Types.PN_3.pg_identity_data.OST_Rooms.txt", "Room_Types", "Room Types", ref initialDirectory, ref initialFile))
                    {
                        Revit.RAS.Forms.InsertRoomsDataReaderForm insertRoomsDataReaderForm = new Revit.RAS.Forms.InsertRoomsDataReaderForm(uiApp, Ac.Mui.Localization.GetString("commandPlaceRoom"), initialDirectory, initialFile, Ac.Mui.Localization.GetString("commandRoomPlacementConfiguration"), "RoomPlacementConfiguration.xml", true);
                        insertRoomsDataReaderForm.parameterMappingData = parameterMappingData;
                        insertRoomsDataReaderForm.DisableButtons = true;
                        insertRoomsDataReaderForm.SharedParametersGroupName = AppDomainUtils.ConfigAppDomain.GetComponentName();

                        DialogResult formResult;
                        // The form is reshown after a failed insertion or an error. Yes together
                        // with placeOneElement (its Insert button) means "start placing", and any
                        // other result leaves the loop and decides Succeeded or Cancelled.
                        while ((formResult = insertRoomsDataReaderForm.ShowDialog()) == DialogResult.Yes && insertRoomsDataReaderForm.ExitCode == FormExitCodes.placeOneElement)
                        {
                            // State for one round of placing started from the form. showFormAgain
                            // reopens the form, and stopPlacing ends the form loop.
                            SubTransaction subtran = null;
                            bool showFormAgain = false;
                            bool stopPlacing = false;
                            try
                            {
                                while (!showFormAgain && !stopPlacing)
                                {
                                    // Set after an insertion landed on another level. The view
                                    // switches to that level's floor plan before picking resumes,
                                    // and the flags are cleared only when the switch succeeds.
                                    if (insertRoomsDataReaderForm.GoToLevelView)
                                    {
                                        if (_transaction.GetStatus() == TransactionStatus.Started)
                                        {
                                            // Rooms placed so far are committed here, and the
                                            // result decided at the end of the command cannot roll
                                            // them back.
                                            _transaction.Commit();
                                        }

                                        try
                                        {
                                            View viewByLeveLName = GetViewByLevelNameAndElevation(document, insertRoomsDataReaderForm.insertionLevel);
                                            uiApp.ActiveUIDocument.ActiveView = viewByLeveLName;
                                            insertRoomsDataReaderForm.insertionLevel = null;
                                            insertRoomsDataReaderForm.GoToLevelView = false;
                                        }
                                        catch
                                        {
                                        }

                                        // A new outer transaction is started whenever the old one
                                        // is no longer open, so later placements still have a
                                        // transaction to write into.
                                        if (_transaction.GetStatus() != TransactionStatus.Started)
                                        {
                                            _transaction.Start(CurrentPackage.Package.DisplayName);
                                        }
                                    }

                                    while (true)
                                    {
                                        try
                                        {
                                            // Makes the room and space categories fully visible in
                                            // the view before each pick; failures are ignored.
                                            ViewUtils.SetFullVisibilityForRoomsAndSpacesCategory(uiApp);
                                        }
                                        catch
                                        {

                                        }

                                        // Escape makes PickPoint throw. The throw is outside the
                                        // inner try, so it reaches the outer catch below, which
                                        // reopens the form.
                                        XYZ point = uiApp.ActiveUIDocument.Selection.PickPoint(ObjectSnapTypes.None);

                                        if (wasModified)
                                        {
                                            stopPlacing = true;
                                            break;
                                        }

                                        // Each placement gets its own SubTransaction, so a
                                        // rejected or failed insertion can be undone without
                                        // touching earlier ones.
                                        subtran = new SubTransaction(uiApp.ActiveUIDocument.Document);
                                        subtran.Start();

                                        bool levelChanged = false;
                                        try
                                        {
                                            DialogResult result = DialogResult.Yes;

                                            Room roomFound = null;
                                            // The lookup point is lifted 0.5 internal units (feet)
                                            // above the picked point.
                                            XYZ pointChanged = new XYZ(point.X, point.Y, point.Z + 0.5);
                                            Phase phase = PhaseUtils.GetPhase(uiApp.ActiveUIDocument.Document.ActiveView);
                                            // Searches the documents in list order and stops at
                                            // the first room found that has a level. Without such
                                            // a match, roomFound holds the last document's result,
                                            // which can be a room without a level or null.
                                            foreach (Document doc in linkedDocuments)
                                            {
                                                bool isLinked = DocumentUtils.IsDocumentLinked(doc, uiApp.ActiveUIDocument.Document);
                                                roomFound = SpatialElementUtils.GetRoomAtPointWithPhasePriority(pointChanged, doc, phase, isLinked);
                                                if (roomFound != null && roomFound.Level() != null)
                                                {
                                                    break;
                                                }
                                            }

                                            if (roomFound != null)
                                            {
                                                // Yes replaces the existing room. No leaves it in
                                                // place and rolls back the subtransaction, which
                                                // holds no changes.
                                                result = MessageBox.Show(string.Format(Ac.Mui.Localization.GetString("messageRoomAtPointFound"), roomFound.Name), AppDomainUtils.ConfigAppDomain.GetComponentName(), MessageBoxButtons.YesNo, MessageBoxIcon.Information);
                                            }

                                            if (roomFound == null || result == DialogResult.Yes)
                                            {
                                                try
                                                {
                                                    // Only a room in the active document itself (same
                                                    // PathName) is deleted. A room from a linked
                                                    // document is left alone, and the new room is still
                                                    // inserted. Delete failures are ignored.
                                                    if (roomFound != null && roomFound.Document != null && roomFound.Document.PathName.Equals(uiApp.ActiveUIDocument.Document.PathName))
                                                    {
                                                        DocumentUtils.DeleteElement(uiApp.ActiveUIDocument.Document, roomFound);
                                                    }
                                                }
                                                catch { }

                                                Room insertedRoom = null;
                                                bool levelChangedFlag = false;
                                                // levelChangedFlag reports that the room ended up on
                                                // a different level. A false return from InsertRoom
                                                // rolls back and reopens the form.
                                                if (RAS.Functions.SpatialElementPlacementManager.InsertRoom(uiApp, point, ref insertedRoom, ref levelChangedFlag, false, phase))
                                                {
                                                    if (insertedRoom != null)
                                                    {
                                                        // Values chosen in the form's grid are written to
                                                        // the new room before the subtransaction commits.
                                                        insertRoomsDataReaderForm.SetValuesFromDataGridViewForRoom(insertedRoom);
                                                    }
                                                    subtran.Commit();

                                                    if (levelChangedFlag)
                                                    {
                                                        insertRoomsDataReaderForm.GoToLevelView = levelChangedFlag;
                                                        // The new room's level becomes the target of the
                                                        // view switch at the top of the placing loop.
                                                        insertRoomsDataReaderForm.insertionLevel = ElementUtils.LevelUtils.Level(insertedRoom);
                                                        levelChanged = true;
                                                    }
                                                }
                                                else
                                                {
                                                    subtran.RollBack();
                                                    showFormAgain = true;
                                                }
                                            }
                                            else
                                            {
                                                subtran.RollBack();
                                            }

                                            // Commits a subtransaction still open after the
                                            // branches above. Subtransactions already committed or
                                            // rolled back are no longer Started.
                                            if (subtran != null && subtran.GetStatus() == TransactionStatus.Started)
                                            {
                                                subtran.Commit();
                                            }
                                        }
                                        catch (Exception e)
                                        {
                                            MessageBox.Show(e.ToString(), AppDomainUtils.ConfigAppDomain.GetComponentName(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                            // An exception while the subtransaction is open rolls
                                            // it back and reopens the form. An exception after it
                                            // closed stops placing; the form loop is then left
                                            // with formResult Yes, so the command returns
                                            // Cancelled.
                                            if (subtran.GetStatus() == TransactionStatus.Started)
                                            {
                                                subtran.RollBack();
                                                showFormAgain = true;
                                            }
                                            else
                                            {
                                                stopPlacing = true;
                                            }
                                        }

                                        // A level change breaks out so the outer loop can switch
                                        // views. Otherwise the user keeps picking points.
                                        if (levelChanged || showFormAgain || stopPlacing)
                                        {
                                            break;
                                        }
                                    }
                                }
                            }
                            catch
                            {
                                // Escape, or any exception outside the inner handler, lands here.
                                // An open subtransaction is committed, not rolled back, and the
                                // form is shown again.
                                if (subtran != null && subtran.GetStatus() == TransactionStatus.Started)
                                {
                                    subtran.Commit();
                                }
                                continue;
                            }

                            // A failed insertion reopens the form; otherwise the form loop ends.
                            if (showFormAgain)
                            {
                                continue;
                            }
                            break;
                        }

                        // Only OK from the form commits. The Yes that starts placing, and every
                        // other result, returns Cancelled.
                        if (formResult == DialogResult.OK)
                        {
                            return Result.Succeeded;
                        }
                        else
                        {
                            return Result.Cancelled;
                        }
                    }
                    return Result.Cancelled;
                }

                else
                {
                    // In element-form mode the form lists only rooms (category id -2000160, as in
                    // ModifyElements) and gets an extra Insert button.
                    HashSet<long> categoryIds = new HashSet<long>();
                    categoryIds.Add(-2000160);
                    if (this.uiApp != null && this.uiApp.ActiveUIDocument != null && this.uiApp.ActiveUIDocument.Selection.GetElementIds().Count > 0)
                    {
                        SelectionUtils.ClearSelection(this.uiApp.ActiveUIDocument);
                    }

                    this.modifyForm = new AlvoNo.Revit.Extentions.Common.Controls.MODIFY2_TEST(false, true, "", "");
                    global::AlvoNo.Revit.RAS.ModifyController.Modify2CommonCommandsForAreas modify2CommonCommands = new Revit.RAS.ModifyController.Modify2CommonCommandsForAreas("");
                    this.modifyForm.FormController = modify2CommonCommands;
                    this.modifyForm.CategoryIds = categoryIds;
                    if (!enableMultipleCategories)
                    {
                        this.modifyForm.DissablePickCategoriesButton(true);
                    }
                    this.modifyForm.Text = Ac.Mui.Localization.GetString("commandPlaceRoom");

                    System.Windows.Forms.Button button = new System.Windows.Forms.Button();
                    button.AutoSize = true;
                    button.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
                    button.Location = new System.Drawing.Point(84, 3);
                    button.MinimumSize = new System.Drawing.Size(75, 23);
                    button.Name = "buttonInsertRoom";
                    button.Size = new System.Drawing.Size(75, 23);
                    button.TabIndex = 0;
                    button.Text = Ac.Mui.Localization.GetString("buttonInsertSelectedRoom");
                    button.UseVisualStyleBackColor = true;
                    // The click handler stores the chosen row's element in baseElementForInsert,
                    // sets ExitCode to OnContinue and closes the form, which hands control to the
                    // loop below.
                    button.Click += new EventHandler(this.buttonInsertRoom_Click);
                    this.modifyForm.tableLayoutPanel1.Controls.Add(button, 3, 0);

                    this.modifyForm.ShowDialog(uiApp, "");

                    while (true)
                    {
                        // OnContinue with a template starts point picking, and OnContinue without
                        // one reopens the form. Refresh picks one element and reopens the form.
                        // Any other exit code ends the loop.
                        if (this.modifyForm.ExitCode == FormExitCodes.OnContinue)
                        {
                            if (this.baseElementForInsert != null)
                            {
                                while (true)
                                {
                                    XYZ point = null;

                                    try
                                    {
                                        point = uiApp.ActiveUIDocument.Selection.PickPoint(ObjectSnapTypes.None);
                                    }
                                    catch (Autodesk.Revit.Exceptions.OperationCanceledException)
                                    {
                                        // Escape ends this round of picking. The form's data is
                                        // refreshed, ExitCode is reset to OnClosing and the form
                                        // is reopened; the outer loop then reacts to the exit code
                                        // it closes with.
                                        this.modifyForm.elementBrowser.RefreshAllData(true);
                                        this.modifyForm.ExitCode = FormExitCodes.OnClosing;
                                        this.modifyForm.ShowDialog();
                                        break;
                                    }

                                    if (point != null)
                                    {
                                        DialogResult result = DialogResult.Yes;

                                        Room roomFound = null;
                                        XYZ pointChanged = new XYZ(point.X, point.Y, point.Z + 0.5);
                                        Phase phase = PhaseUtils.GetPhase(uiApp.ActiveUIDocument.Document.ActiveView);
                                        foreach (Document doc in linkedDocuments)
                                        {
                                            bool isLinked = DocumentUtils.IsDocumentLinked(doc, uiApp.ActiveUIDocument.Document);
                                            roomFound = SpatialElementUtils.GetRoomAtPointWithPhasePriority(pointChanged, doc, phase, isLinked);
                                            if (roomFound != null && roomFound.Level() != null)
                                            {
                                                break;
                                            }
                                        }

                                        if (roomFound != null)
                                        {
                                            result = MessageBox.Show(string.Format(Ac.Mui.Localization.GetString("messageRoomAtPointFound"), roomFound.Name), AppDomainUtils.ConfigAppDomain.GetComponentName(), MessageBoxButtons.YesNo, MessageBoxIcon.Information);
                                        }

                                        if (roomFound == null || result == DialogResult.Yes)
                                        {
                                            bool deleted = false;
                                            try
                                            {
                                                if (roomFound != null)
                                                {
                                                    if (roomFound.Document != null && roomFound.Document.PathName.Equals(uiApp.ActiveUIDocument.Document.PathName))
                                                    {
                                                        // A room at the point that is the template itself is
                                                        // not deleted yet, because its parameters are still
                                                        // needed for the new room. deleted marks it for
                                                        // removal after the copy.
                                                        if (roomFound.Id.IntOrLong() != this.baseElementForInsert.Id.IntOrLong())
                                                        {
                                                            DocumentUtils.DeleteElement(uiApp.ActiveUIDocument.Document, roomFound);
                                                        }
                                                        else
                                                        {
                                                            deleted = true;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // A room found in a linked document cannot be
                                                        // deleted here. The user is told, and the new room
                                                        // is still inserted.
                                                        MessageBox.Show(string.Format(Ac.Mui.Localization.GetString("messageRoomCannotBeDeleted"), roomFound.Id.IntOrLong(), roomFound.Name), CurrentComponent.Component.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                                    }
                                                }
                                            }
                                            catch
                                            {

                                            }

                                            Room insertedRoom = null;
                                            bool levelChangedFlag = false;
                                            if (RAS.Functions.SpatialElementPlacementManager.InsertRoom(uiApp, point, ref insertedRoom, ref levelChangedFlag, false, phase))
                                            {
                                                if (insertedRoom != null)
                                                {
                                                    // Copies the template's parameters to the new room,
                                                    // with three extra false arguments that
                                                    // MatchProperties does not pass.
                                                    SpatialElementUtils.MatchSpaceRoomParameters(this.baseElementForInsert as Room, insertedRoom, false, false, false);
                                                    // After the copy, the old template is removed and
                                                    // the new room becomes the template for later
                                                    // points.
                                                    if (deleted)
                                                    {
                                                        try
                                                        {
                                                            DocumentUtils.DeleteElement(uiApp.ActiveUIDocument.Document, roomFound);
                                                            this.baseElementForInsert = insertedRoom;
                                                        }
                                                        catch
                                                        {

                                                        }
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // A failed insertion returns to picking the next
                                                // point.
                                                continue;
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                this.modifyForm.elementBrowser.RefreshAllData(true);
                                this.modifyForm.ExitCode = FormExitCodes.OnClosing;
                                this.modifyForm.ShowDialog();
                            }
                        }

                        else if (this.modifyForm.ExitCode == FormExitCodes.Refresh)
                        {
                            SelectionUtils.PickOne(uiApp.ActiveUIDocument);
                            this.modifyForm.ExitCode = FormExitCodes.OnClosing;
                            this.modifyForm.ShowDialog();
                        }
                        else
                        {
                            break;
                        }
                    }

                    // After the loop, the element form's DialogResult decides the command's
                    // result.
                    if (this.modifyForm.DialogResult == DialogResult.OK)
                    {
                        return Result.Succeeded;
                    }
                    else
                    {
                        return Result.Cancelled;
                    }
                }
            }

            // Reached for any view other than a floor plan or an area plan.
            MessageBox.Show(Ac.Mui.Localization.GetString("messageNotFloorPlanView"), AppDomainUtils.ConfigAppDomain.GetComponentName(), MessageBoxButtons.OK, MessageBoxIcon.Information);
            return Result.Cancelled;
        }

        /// <summary>
        /// Shared by the rooms and spaces element forms. Exactly one selected row closes the form
        /// with ExitCode OnContinue and that row's element as template. Zero or several rows show a
        /// message and keep the form open with baseElementForInsert null.
        /// </summary>
        private void buttonInsertRoom_Click(object sender, EventArgs e)
        {
            // Cleared first, so a rejected click never leaves behind the template from an earlier
            // click.
            this.baseElementForInsert = null;
            if (this.modifyForm != null)
            {
                List<Element> selectedElementsColl = this.modifyForm.elementBrowser.GetSelectedElements();
                if (selectedElementsColl != null && selectedElementsColl.Count == 1)
                {
                    this.baseElementForInsert = selectedElementsColl[0];
                    this.modifyForm.ExitCode = FormExitCodes.OnContinue;
                    this.modifyForm.Close();
                }
                else
                {
                    MessageBox.Show(Ac.Mui.Localization.GetString("messagePleaseSelectOnlyOneRow"), CurrentComponent.Component.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }
        /// <summary>
        /// Shows the room placement configuration with the level-view checkbox, the insertion-limit
        /// button and grid rows 0, 1, 2, 3 and 5 hidden. OK commits.
        /// </summary>
        private Result ConfigureRoomPlacement()
        {
            Forms.ConfigurationPlaceRoomSpaceForm configForm = new Forms.ConfigurationPlaceRoomSpaceForm(uiApp, Ac.Mui.Localization.GetString("commandRoomPlacementConfiguration"), "RoomPlacementConfiguration.xml", true);
            configForm.checkBoxGotoViewbyLevel.Visible = false;
            configForm.buttonSelectInsertionLimitByElement.Visible = false;
            List<int> rowIndexesForHideInForm = new List<int>() { 0, 1, 2, 3, 5 };
            configForm.HideRows = true;
            configForm.RowIndexesForHide = rowIndexesForHideInForm;
            if (configForm.ShowDialog() == DialogResult.OK)
            {
                return Result.Succeeded;
            }
            else
            {
                return Result.Cancelled;
            }
        }
        /// <summary>
        /// Joins two picked elements with a solid-solid cut, or adds an instance void cut when the
        /// solid cut throws. Both picks are unfiltered. A cancelled pick is not caught here, so it
        /// reaches StartProtected's exception handler.
        /// </summary>
        private Result SolidSolidCut()
        {
            /* Definovat dokument */
            Document document = uiApp.ActiveUIDocument.Document;
            UIDocument uiDoc = new UIDocument(document);

            /* Definovat solids */
            Element tfirstElemSolid = null;
            Element tsecondElemSolid = null;
            Reference reference = null;

            reference = uiDoc.Selection.PickObject(ObjectType.Element);
            tfirstElemSolid = document.GetElement(reference);

            reference = uiDoc.Selection.PickObject(ObjectType.Element);
            tsecondElemSolid = document.GetElement(reference);

            /* FirstSolid SecondSolid Cut command */
            try
            {
                SolidSolidCutUtils.AddCutBetweenSolids(uiApp.ActiveUIDocument.Document, tfirstElemSolid, tsecondElemSolid);
            }
            catch
            {
                // The fallback runs for any exception from the solid cut. An exception here also
                // propagates to StartProtected.
                InstanceVoidCutUtils.AddInstanceVoidCut(uiApp.ActiveUIDocument.Document, tfirstElemSolid, tsecondElemSolid);
            }

            return Result.Succeeded;
        }
        /// <summary>
        /// Runs the sort-mark tool on rooms, areas or spaces. With a usable selection, the category
        /// of the selected elements is used; otherwise the user chooses one of the offered
        /// categories that belong to the allowed set. Nothing is sorted when the category has no
        /// text parameter for SortMark.
        /// </summary>
        private Result SortMark()
        {
            // The same three category ids that ModifyElements allows by default.
            // ToolStripMenuItemSortMarkGetData filters the selection by this field.
            _categoryIds = new HashSet<long>();
            _categoryIds.Add(-2003200);
            _categoryIds.Add(-2000160);
            _categoryIds.Add(-2003600);
            // Unlike the other commands, this check runs even when enableMultipleCategories is
            // true.
            if (IsMultipleCategoriesSelected())
            {
                return Result.Cancelled;
            }
            Category category = null;
            string parameterNameInstance = null;
            List<Element> elements = null;
            List<Element> sortedElements = null;
            if (this.ToolStripMenuItemSortMarkGetData(ref category, ref parameterNameInstance, ref elements))
            {
                // A single selected element is replaced by null, the same value passed when
                // sorting from a chosen category.
                if (elements.Count == 1)
                {
                    elements = null;
                }

                // Looks up the category's instance text parameter under the key "SortMark". An
                // empty or whitespace result skips sorting and ends with the Succeeded at the
                // bottom.
                parameterNameInstance = Revit.Extentions.Common.Controls.SortMarkClasses.InstaceTextParametersGetter.GetTextParameter(this.uiApp.ActiveUIDocument.Document, category, "SortMark");

                if (!string.IsNullOrWhiteSpace(parameterNameInstance))
                {
                    Revit.Extentions.Common.Controls.SortMarkClasses.SortMarkFunctions.Sort(this.uiApp, category, ref parameterNameInstance, ref elements, ref sortedElements, Revit.Extentions.Utilities.LibraryUtilities.GetLibraryLocation(this._doc.DisplayUnitSystem, Revit.Extentions.Utilities.LibraryUtilities.GetInstalledLibraryLocation(CurrentComponent.InstalledComponent?.LibraryLocation), true), string.Empty, false, true, false, string.Empty);
                    return Result.Succeeded;
                }
            }
            else
            {
                // Without usable selection data, the user chooses a category.
                Dictionary<string, Category> categoriesWithNames = CategoryUtils.ChooseCategory(this.uiApp);

                // Keeps only the offered categories whose ids are in _categoryIds. If none are,
                // the allowed categories are listed by BuiltInCategory name, the message is shown
                // and the dictionary is cleared, which leads to Cancelled.
                if (categoriesWithNames != null && categoriesWithNames.Count > 0 && _categoryIds != null && _categoryIds.Count > 0)
                {
                    Dictionary<string, Category> categoriesWithNamesSecond = new Dictionary<string, Category>();
                    foreach (var keyPair in categoriesWithNames)
                    {
                        if (keyPair.Value != null && keyPair.Value.Id != null && _categoryIds.Contains(keyPair.Value.Id.IntOrLong()))
                        {
                            categoriesWithNamesSecond.Add(keyPair.Key, keyPair.Value);
                        }
                    }
                    if (categoriesWithNamesSecond != null && categoriesWithNamesSecond.Count > 0)
                    {
                        categoriesWithNames.Clear();
                        categoriesWithNames = categoriesWithNamesSecond;
                    }

                    else
                    {
                        string missingCategories = string.Empty;
                        foreach (long id in _categoryIds)
                        {
                            // Each id is cast to BuiltInCategory and its enum name appended as a "
                            // - name" line; for example, -2000160 prints as OST_Rooms.
                            BuiltInCategory builtCat = (BuiltInCategory)id;
                            missingCategories = missingCategories + " - " + builtCat.ToString() + "\n";
                        }
                        MessageBox.Show(string.Format(Ac.Mui.Localization.GetString("messageMissingCategories"), missingCategories), AppDomainUtils.ConfigAppDomain.GetComponentName(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        categoriesWithNames.Clear();
                    }
                }

                if (categoriesWithNames != null && categoriesWithNames.Count > 0)
                {
                    // The first column holds the Category object and the second its name. The
                    // default view sorts the rows by that name.
                    System.Data.DataTable dataTable = new System.Data.DataTable();
                    dataTable.Columns.Add("CategoryElement", typeof(Autodesk.Revit.DB.Category));
                    dataTable.Columns.Add("Category");
                    dataTable.DefaultView.Sort = "Category";

                    foreach (KeyValuePair<string, Autodesk.Revit.DB.Category> kp in categoriesWithNames)
                    {
                        dataTable.Rows.Add(new object[] { kp.Value, kp.Key });
                    }

                    Revit.Extentions.Common.Forms.FormShowData formShowData = new Revit.Extentions.Common.Forms.FormShowData(dataTable.DefaultView, Ac.Mui.Localization.GetString("globalCaptionSelectCategory"), DataGridViewSelectionMode.FullRowSelect, new bool[] { false, true }, new int[] { 10, 200 }, new string[] { "CategoryElement", "Category" }, 0d);
                    // Single selection, so the loop below reads at most one row's category.
                    formShowData.dataGrid.MultiSelect = false;

                    if (formShowData.ShowDialog(new AlvoNo.Common.UI.RevitOwnerWindowHandler()) == System.Windows.Forms.DialogResult.OK)
                    {
                        System.Windows.Forms.DataGridViewSelectedRowCollection wrapper = formShowData.dataGrid.SelectedRows;

                        if (wrapper != null)
                        {
                            foreach (System.Windows.Forms.DataGridViewRow row in wrapper)
                            {
                                try
                                {
                                    // The break follows the assignment, so only the first selected
                                    // row is read. A cell that is not a Category leaves category
                                    // null.
                                    category = row.Cells["CategoryElement"].Value as Autodesk.Revit.DB.Category;
                                    break;
                                }
                                catch { }
                            }
                        }

                        parameterNameInstance = Revit.Extentions.Common.Controls.SortMarkClasses.InstaceTextParametersGetter.GetTextParameter(this.uiApp.ActiveUIDocument.Document, category, "SortMark");

                        if (!string.IsNullOrWhiteSpace(parameterNameInstance))
                        {
                            // Sorting from a chosen category always passes null elements.
                            elements = null;
                            Revit.Extentions.Common.Controls.SortMarkClasses.SortMarkFunctions.Sort(this.uiApp, category, ref parameterNameInstance, ref elements, ref sortedElements, Revit.Extentions.Utilities.LibraryUtilities.GetLibraryLocation(this._doc.DisplayUnitSystem, Revit.Extentions.Utilities.LibraryUtilities.GetInstalledLibraryLocation(CurrentComponent.InstalledComponent?.LibraryLocation), true), string.Empty, false, true, false, string.Empty);
                            return Result.Succeeded;
                        }
                    }
                }
                else
                {
                    // Reached when no allowed category was offered or the list was cleared above.
                    return Result.Cancelled;
                }
            }
            // Reached when the dialog was cancelled or the chosen category has no SortMark text
            // parameter, and still returns Succeeded.
            return Result.Succeeded;
        }
        /// <summary>
        /// Collects the selected elements in the allowed categories and returns their common
        /// category. Elements outside _categoryIds are skipped silently. Two different allowed
        /// categories show the same-category message and return false. An empty result or any
        /// exception also returns false. For example, three selected walls are all skipped, so it
        /// returns false and SortMark offers the category dialog.
        /// </summary>
        private bool ToolStripMenuItemSortMarkGetData(ref Category category, ref string parameterName, ref List<Element> elements)
        {
            try
            {
                // All three outputs are reset first, so callers never see values from an earlier
                // call.
                category = null;
                parameterName = null;
                elements = new List<Element>();

                List<Element> selectedEls = SelectionUtils.GetSelectionElements(this.uiApp.ActiveUIDocument);
                foreach (Element element in selectedEls)
                {
                    if (element != null && element.Category != null && element.Category.Id != null)
                    {
                        bool addToSelectedElements = true;
                        if (this._categoryIds != null && this._categoryIds.Count > 0 && !this._categoryIds.Contains(element.Category.Id.IntOrLong()))
                        {
                            addToSelectedElements = false;
                        }
                        if (addToSelectedElements)
                        {
                            if (category != null && category.Id != element.Category.Id)
                            {
                                MessageBox.Show(Ac.Mui.Localization.GetString("messageElementsMustBeSameCategory"), AppDomainUtils.ConfigAppDomain.GetComponentName(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return false;
                            }
                            category = element.Category;
                            elements.Add(element);
                        }
                    }
                }

                if (elements.Count == 0)
                {
                    return false;
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Places spaces at picked points, in the same two modes as PlaceRooms: values from a
        /// space-types data file, or copies of a template space chosen in the element form. It also
        /// hands the room found for each new space to the form, or to AssignRoomNameNumberComments
        /// in element-form mode.
        /// </summary>
        private Result PlaceSpace()
        {
            View activeView = uiApp.ActiveUIDocument.ActiveView;
            Document document = uiApp.ActiveUIDocument.Document;
            UIDocument uiDoc = new UIDocument(document);
            List<Document> linkedDocuments = DocumentUtils.GetAllDocuments(document);

            if (activeView != null && (activeView.ViewType == ViewType.FloorPlan || activeView.ViewType == ViewType.AreaPlan))
            {
                bool wasModified = false;
                bool spaceFromProject = true;
                List<Element> roomsCollection = CollectorUtils.GetElementsFromDocument<Space>(uiApp.ActiveUIDocument.Document, typeof(SpatialElement));
                if (roomsCollection != null && roomsCollection.Count > 0)
                {
                    Revit.RAS.Forms.DataLoadConfigurationFields dataLoadConfigurationFields = Revit.RAS.Functions.CommonFunctions.GetDataLoadConfigurationSettings();
                    if (dataLoadConfigurationFields != null)
                    {
                        // The SpaceFromProject setting is inverted as in AutomaticalyPlaceSpace; a
                        // true setting selects the element-form branch.
                        spaceFromProject = !dataLoadConfigurationFields.SpaceFromProject;
                    }
                }
                Revit.RAS.GlobalParameters.ParametersMappingData parameterMappingData = Revit.RAS.GlobalParameters.GlobalParameters.GetParameterMappingData(uiApp.ActiveUIDocument.Document.DisplayUnitSystem);
                if (spaceFromProject)
                {
                    string initialDirectory = string.Empty;
                    string initialFile = string.Empty;

                    if (Revit.RAS.Functions.CommonFunctions.GetInitialDirectoryAndFile(uiApp.ActiveUIDocument.Document.DisplayUnitSystem, "Space_Types.PN_14.pg_mechanical_loads.OST_MEPSpaces.txt", "Space_Types", "Space Types", ref initialDirectory, ref initialFile))
                    {
                        // The last constructor argument is false here, where the two other space
                        // commands pass true.
                        Revit.RAS.Forms.InsertSpacesDataReaderForm insertSpacesDataReaderForm = new Revit.RAS.Forms.InsertSpacesDataReaderForm(uiApp, Ac.Mui.Localization.GetString("commandPlaceSpace"), initialDirectory, initialFile, Ac.Mui.Localization.GetString("commandSpacePlacementConfiguration"), "SpacePlacementConfiguration.xml", true, false);
                        insertSpacesDataReaderForm.parameterMappingData = parameterMappingData;
                        string sharedParametersGroupName = AppDomainUtils.ConfigAppDomain.GetComponentName();
                        if (string.IsNullOrEmpty(sharedParametersGroupName))
                        {
                            sharedParametersGroupName = CurrentComponent.Component.DisplayName;
                        }
                        insertSpacesDataReaderForm.SharedParametersGroupName = sharedParametersGroupName;
                        insertSpacesDataReaderForm.DisableButtons = true;

                        DialogResult formResult;
                        // Unlike PlaceRooms, placing starts on the InsertSelectedSpace exit code.
                        // The loop otherwise follows the same show-again and stop rules.
                        while ((formResult = insertSpacesDataReaderForm.ShowDialog()) == DialogResult.Yes && insertSpacesDataReaderForm.ExitCode == FormExitCodes.InsertSelectedSpace)
                        {
                            SubTransaction subtran = null;
                            bool showFormAgain = false;
                            bool stopPlacing = false;
                            try
                            {
                                while (!showFormAgain && !stopPlacing)
                                {
                                    if (insertSpacesDataReaderForm.GoToLevelView)
                                    {
                                        // Same view-switch rule as in PlaceRooms: commit the open
                                        // outer transaction before setting ActiveView, then
                                        // restart it whenever it is no longer open.
                                        if (_transaction.GetStatus() == TransactionStatus.Started)
                                        {
                                            _transaction.Commit();
                                        }

                                        try
                                        {
                                            View viewByLeveLName = GetViewByLevelNameAndElevation(document, insertSpacesDataReaderForm.InsertionLevel);
                                            uiApp.ActiveUIDocument.ActiveView = viewByLeveLName;
                                            insertSpacesDataReaderForm.InsertionLevel = null;
                                            insertSpacesDataReaderForm.GoToLevelView = false;
                                        }
                                        catch
                                        {
                                        }

                                        if (_transaction.GetStatus() != TransactionStatus.Started)
                                        {
                                            _transaction.Start(CurrentPackage.Package.DisplayName);
                                        }
                                    }

                                    while (true)
                                    {
                                        try
                                        {
                                            ViewUtils.SetFullVisibilityForRoomsAndSpacesCategory(uiApp);
                                        }
                                        catch
                                        {

                                        }

                                        XYZ point = uiApp.ActiveUIDocument.Selection.PickPoint(ObjectSnapTypes.None);

                                        if (wasModified)
                                        {
                                            stopPlacing = true;
                                            break;
                                        }

                                        subtran = new SubTransaction(uiApp.ActiveUIDocument.Document);
                                        subtran.Start();

                                        bool levelChanged = false;
                                        try
                                        {
                                            DialogResult result = DialogResult.Yes;

                                            Space space = null;
                                            XYZ pointChanged = new XYZ(point.X, point.Y, point.Z + 0.5);
                                            Phase phase = PhaseUtils.GetPhase(uiApp.ActiveUIDocument.Document.ActiveView);
                                            foreach (Document doc in linkedDocuments)
                                            {
                                                bool isLinked = DocumentUtils.IsDocumentLinked(doc, uiApp.ActiveUIDocument.Document);
                                                // Spaces at the point are searched across documents
                                                // in the same order, and with the same level rule,
                                                // as rooms in PlaceRooms.
                                                space = SpatialElementUtils.GetSpaceAtPointWithPhasePriority(pointChanged, doc, phase, isLinked);
                                                if (space != null && space.Level() != null)
                                                {
                                                    break;
                                                }
                                            }

                                            if (space != null)
                                            {

                                                result = MessageBox.Show(string.Format(Ac.Mui.Localization.GetString("messageSpaceAtPointFound"), space.Name), AppDomainUtils.ConfigAppDomain.GetComponentName(), MessageBoxButtons.YesNo, MessageBoxIcon.Information);
                                            }

                                            if (space == null || result == DialogResult.Yes)
                                            {
                                                try
                                                {
                                                    if (space != null && space.Document != null && space.Document.PathName.Equals(uiApp.ActiveUIDocument.Document.PathName))
                                                    {
                                                        DocumentUtils.DeleteElement(uiApp.ActiveUIDocument.Document, space);

                                                    }
                                                }
                                                catch { }

                                                Space insertedSpace = null;
                                                Room roomForSpace = null;
                                                // extractedRoom is cleared before each insertion, so
                                                // a failed insertion never leaves the previous
                                                // space's room in place.
                                                insertSpacesDataReaderForm.extractedRoom = null;
                                                bool levelChangedFlag = false;
                                                // roomForSpace receives the room found for the new
                                                // space, if any.
                                                if (RAS.Functions.SpatialElementPlacementManager.InsertSpace(uiApp, point, ref insertedSpace, ref levelChangedFlag, ref roomForSpace, false, false, phase))
                                                {
                                                    if (insertedSpace != null)
                                                    {
                                                        // extractedRoom is assigned before
                                                        // SetValuesFromDataGridViewForSpace runs and stays
                                                        // set until the next insertion clears it.
                                                        insertSpacesDataReaderForm.extractedRoom = roomForSpace;
                                                        insertSpacesDataReaderForm.SetValuesFromDataGridViewForSpace(insertedSpace);
                                                    }
                                                    subtran.Commit();

                                                    if (levelChangedFlag)
                                                    {
                                                        insertSpacesDataReaderForm.GoToLevelView = levelChangedFlag;
                                                        insertSpacesDataReaderForm.InsertionLevel = ElementUtils.LevelUtils.Level(insertedSpace);
                                                        levelChanged = true;
                                                    }
                                                }
                                                else
                                                {
                                                    subtran.RollBack();
                                                    showFormAgain = true;
                                                }
                                            }
                                            else
                                            {
                                                subtran.RollBack();
                                            }

                                            if (subtran != null && subtran.GetStatus() == TransactionStatus.Started)
                                            {
                                                subtran.Commit();
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            MessageBox.Show(ex.ToString(), AppDomainUtils.ConfigAppDomain.GetComponentName(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                            if (subtran.GetStatus() == TransactionStatus.Started)
                                            {
                                                subtran.RollBack();
                                                showFormAgain = true;
                                            }
                                            else
                                            {
                                                stopPlacing = true;
                                            }
                                        }

                                        if (levelChanged || showFormAgain || stopPlacing)
                                        {
                                            break;
                                        }
                                    }
                                }
                            }
                            catch
                            {
                                if (subtran != null && subtran.GetStatus() == TransactionStatus.Started)
                                {
                                    subtran.Commit();
                                }
                                continue;
                            }

                            if (showFormAgain)
                            {
                                continue;
                            }
                            break;
                        }

                        if (formResult == DialogResult.OK)
                        {
                            return Result.Succeeded;
                        }
                        else
                        {
                            return Result.Cancelled;
                        }
                    }
                    return Result.Cancelled;
                }

                else
                {
                    // Element-form mode for spaces uses category id -2003600 and wires the button
                    // to the same handler as PlaceRooms.
                    HashSet<long> categoryIds = new HashSet<long>();
                    categoryIds.Add(-2003600);
                    if (this.uiApp != null && this.uiApp.ActiveUIDocument != null && this.uiApp.ActiveUIDocument.Selection.GetElementIds().Count > 0)
                    {
                        SelectionUtils.ClearSelection(this.uiApp.ActiveUIDocument);
                    }

                    this.modifyForm = new AlvoNo.Revit.Extentions.Common.Controls.MODIFY2_TEST(false, true, "", "");
                    global::AlvoNo.Revit.RAS.ModifyController.Modify2CommonCommandsForAreas modify2CommonCommands = new Revit.RAS.ModifyController.Modify2CommonCommandsForAreas("");
                    this.modifyForm.FormController = modify2CommonCommands;
                    this.modifyForm.CategoryIds = categoryIds;
                    if (!enableMultipleCategories)
                    {
                        this.modifyForm.DissablePickCategoriesButton(true);
                    }
                    this.modifyForm.Text = Ac.Mui.Localization.GetString("commandPlaceSpace");

                    System.Windows.Forms.Button button = new System.Windows.Forms.Button();
                    button.AutoSize = true;
                    button.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
                    button.Location = new System.Drawing.Point(84, 3);
                    button.MinimumSize = new System.Drawing.Size(75, 23);
                    button.Name = "buttonInsertSpace";
                    button.Size = new System.Drawing.Size(75, 23);
                    button.TabIndex = 0;
                    button.Text = Ac.Mui.Localization.GetString("buttonInsertSelectedSpace");
                    button.UseVisualStyleBackColor = true;
                    button.Click += new EventHandler(this.buttonInsertRoom_Click);
                    this.modifyForm.tableLayoutPanel1.Controls.Add(button, 3, 0);

                    this.modifyForm.ShowDialog(uiApp, "");

                    while (true)
                    {
                        if (this.modifyForm.ExitCode == FormExitCodes.OnContinue)
                        {
                            if (this.baseElementForInsert != null)
                            {
                                while (true)
                                {
                                    XYZ point = null;

                                    try
                                    {
                                        point = uiApp.ActiveUIDocument.Selection.PickPoint(ObjectSnapTypes.None);
                                    }
                                    catch (Autodesk.Revit.Exceptions.OperationCanceledException)
                                    {
                                        this.modifyForm.elementBrowser.RefreshAllData(true);
                                        this.modifyForm.ExitCode = FormExitCodes.OnClosing;
                                        this.modifyForm.ShowDialog();
                                        break;
                                    }

                                    if (point != null)
                                    {
                                        DialogResult result = DialogResult.Yes;

                                        Space space = null;
                                        XYZ pointChanged = new XYZ(point.X, point.Y, point.Z + 0.5);
                                        Phase phase = PhaseUtils.GetPhase(uiApp.ActiveUIDocument.Document.ActiveView);
                                        foreach (Document doc in linkedDocuments)
                                        {
                                            bool isLinked = DocumentUtils.IsDocumentLinked(doc, uiApp.ActiveUIDocument.Document);
                                            space = SpatialElementUtils.GetSpaceAtPointWithPhasePriority(pointChanged, doc, phase, isLinked);
                                            if (space != null && space.Level() != null)
                                            {
                                                break;
                                            }
                                        }

                                        if (space != null)
                                        {
                                            result = MessageBox.Show(string.Format(Ac.Mui.Localization.GetString("messageSpaceAtPointFound"), space.Name), AppDomainUtils.ConfigAppDomain.GetComponentName(), MessageBoxButtons.YesNo, MessageBoxIcon.Information);
                                        }

                                        if (space == null || result == DialogResult.Yes)
                                        {
                                            bool deleted = false;
                                            try
                                            {
                                                if (space != null)
                                                {
                                                    if (space.Document != null && space.Document.PathName.Equals(uiApp.ActiveUIDocument.Document.PathName))
                                                    {
                                                        // As with rooms, a template space standing at the
                                                        // point is deleted only after its parameters have
                                                        // been copied to the new space.
                                                        if (space.Id.IntOrLong() != this.baseElementForInsert.Id.IntOrLong())
                                                        {
                                                            DocumentUtils.DeleteElement(uiApp.ActiveUIDocument.Document, space);
                                                        }
                                                        else
                                                        {
                                                            deleted = true;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        MessageBox.Show(string.Format(Ac.Mui.Localization.GetString("messageRoomCannotBeDeleted"), space.Id.IntOrLong(), space.Name), CurrentComponent.Component.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                                    }
                                                }
                                            }
                                            catch { }

                                            Space insertedSpace = null;
                                            Room roomForSpace = null;
                                            bool levelChangedFlag = false;
                                            if (RAS.Functions.SpatialElementPlacementManager.InsertSpace(uiApp, point, ref insertedSpace, ref levelChangedFlag, ref roomForSpace, false, false, phase))
                                            {
                                                if (insertedSpace != null)
                                                {
                                                    SpatialElementUtils.MatchSpaceRoomParameters(this.baseElementForInsert as Space, insertedSpace, false, false, false);

                                                    if (roomForSpace != null)
                                                    {
                                                        // When the insertion found a room for the new space,
                                                        // that room is passed to
                                                        // AssignRoomNameNumberComments with the document's
                                                        // unit system.
                                                        Forms.CommonFunctions.AssignRoomNameNumberComments(roomForSpace, insertedSpace, uiApp.ActiveUIDocument.Document.DisplayUnitSystem);
                                                    }

                                                    if (deleted)
                                                    {
                                                        try
                                                        {
                                                            DocumentUtils.DeleteElement(uiApp.ActiveUIDocument.Document, space);
                                                            this.baseElementForInsert = insertedSpace;
                                                        }
                                                        catch
                                                        {

                                                        }
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                continue;
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                this.modifyForm.elementBrowser.RefreshAllData(true);
                                this.modifyForm.ExitCode = FormExitCodes.OnClosing;
                                this.modifyForm.ShowDialog();
                            }
                        }

                        else if (this.modifyForm.ExitCode == FormExitCodes.Refresh)
                        {
                            SelectionUtils.PickOne(uiApp.ActiveUIDocument);
                            this.modifyForm.ExitCode = FormExitCodes.OnClosing;
                            this.modifyForm.ShowDialog();
                        }
                        else
                        {
                            break;
                        }
                    }

                    if (this.modifyForm.DialogResult == DialogResult.OK)
                    {
                        return Result.Succeeded;
                    }
                    else
                    {
                        return Result.Cancelled;
                    }
                }
            }

            MessageBox.Show(Ac.Mui.Localization.GetString("messageNotFloorPlanView"), AppDomainUtils.ConfigAppDomain.GetComponentName(), MessageBoxButtons.OK, MessageBoxIcon.Information);
            return Result.Cancelled;
        }

        /// <summary>
        /// The space counterpart of ConfigureRoomPlacement: the same hidden controls and rows, but
        /// the SpacePlacementConfiguration.xml settings file.
        /// </summary>
        private Result ConfigureSpacePlacement()
        {
            Forms.ConfigurationPlaceRoomSpaceForm configForm = new Forms.ConfigurationPlaceRoomSpaceForm(uiApp, Ac.Mui.Localization.GetString("commandSpacePlacementConfiguration"), "SpacePlacementConfiguration.xml", true);
            configForm.checkBoxGotoViewbyLevel.Visible = false;
            configForm.buttonSelectInsertionLimitByElement.Visible = false;
            List<int> rowIndexesForHideInForm = new List<int>() { 0, 1, 2, 3, 5 };
            configForm.HideRows = true;
            configForm.RowIndexesForHide = rowIndexesForHideInForm;
            if (configForm.ShowDialog() == DialogResult.OK)
            {
                return Result.Succeeded;
            }
            else
            {
                return Result.Cancelled;
            }

        }
        /// <summary>
        /// Creates area boundaries and areas for rooms using the default rules, then reports how
        /// many areas were created. Rooms come from the selection or the view's level, and the view
        /// must be a non-gross area plan.
        /// </summary>
        private Result CreateBoundariesAndAreas()
        {
            if (IsAreaPlanAndNotGross())
            {
                List<Room> selectedRooms = GetSelectedRooms();

                if (selectedRooms.Count == 0)
                {
                    selectedRooms = GetAllRoomsInActiveView();
                }

                if (selectedRooms.Count > 0)
                {
                    AlvoNo.Revit.RAS.Classes.AreaCreationManager.uiApp = uiApp;
                    AlvoNo.Revit.RAS.Forms.RulesParametrsSerializationInfo rulesFpam = (AlvoNo.Revit.RAS.Forms.RulesParametrsSerializationInfo)AppDomainUtils.ApplicationData.DeserializeXml(typeof(AlvoNo.Revit.RAS.Forms.RulesParametrsSerializationInfo), AlvoNo.Revit.RAS.Forms.PreselectedRulesXML.xmlFileName, true);

                    // Unlike InsertAreasFromDefaultSettings, a rule set with no rules is also
                    // replaced by freshly initialised defaults.
                    if (rulesFpam == null || rulesFpam.rules.Count == 0)
                    {
                        Forms.AreasInsertConfigurationForm.InitializeDefaultConfiguration();
                        rulesFpam = (AlvoNo.Revit.RAS.Forms.RulesParametrsSerializationInfo)AppDomainUtils.ApplicationData.DeserializeXml(typeof(AlvoNo.Revit.RAS.Forms.RulesParametrsSerializationInfo), AlvoNo.Revit.RAS.Forms.PreselectedRulesXML.xmlFileName, true);
                    }
                    if (rulesFpam != null)
                    {
                        // The returned entry's rulesParameters are passed to CreateAreas.
                        AlvoNo.Revit.RAS.Forms.RulesPaerametersSerializationEntity rpse = AlvoNo.Revit.RAS.Forms.AreasInsertConfigurationForm.GetDefaultConfiguration(rulesFpam);
                        AlvoNo.Revit.RAS.Classes.AreaCreationManager areaManager = new AlvoNo.Revit.RAS.Classes.AreaCreationManager();
                        ElementSet areasElementSet = new ElementSet();

                        // areasElementSet collects the created areas, and its Size goes into the
                        // message.
                        areaManager.CreateAreas(selectedRooms, rpse.rulesParameters, areasElementSet, true);
                        // For example, 6 areas created shows "6". OK commits them and Cancel rolls
                        // them back.
                        if (MessageBox.Show(string.Format(Ac.Mui.Localization.GetString("messageInsertedAreas"), areasElementSet.Size.ToString()), AppDomainUtils.ConfigAppDomain.GetComponentName(), MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.OK)
                        {
                            return Result.Succeeded;
                        }
                        else
                        {
                            return Result.Cancelled;
                        }
                    }
                }
                else
                {
                    // No rooms are selected and none are on the view's level: a message is shown,
                    // then the method returns Succeeded with nothing changed.
                    MessageBox.Show(Ac.Mui.Localization.GetString("messageNoRoomsInView"), AppDomainUtils.ConfigAppDomain.GetComponentName(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            // Also reached when the view check fails or the rules cannot be loaded.
            return Result.Succeeded;
        }
    }
}
