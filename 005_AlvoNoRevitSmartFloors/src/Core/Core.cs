/*
 * Runs one floor-tool command inside Revit, chosen by the string in action, after a license check
 * and localization and app-domain setup. The caller fills uiApp, action and elements, calls Start,
 * and then reads Result and message. Most actions hand off to external command classes. The two
 * gravity-point actions run inside a transaction group and transaction held in this instance, and
 * these are committed or rolled back after the switch depending on Result. Two modeless grid
 * browsers, one over floors and one over rooms, share one runner setup and color and lock cells by
 * comparing floor and room data.
 */
using Ac.Mui;
using AlvoNo.Common.Excecutors.AppDomainBasedStatic;
using AlvoNo.ElementExtentions;
using AlvoNo.ElementUtils;
using AlvoNo.Licensing;
using AlvoNo.Revit.Extentions;
using AlvoNo.Revit.Extentions.Common.Controls;
using AlvoNo.Revit.Extentions.Common.Controls.Modify2.Controllers;
using AlvoNo.Revit.Extentions.Common.Controls.Modify2.Controllers.ModifyModlessFormControls;
using ModifyModlessFormControls = AlvoNo.Revit.Extentions.Common.Controls.Modify2.Controllers.ModifyModlessFormControls;
using AlvoNo.Revit.Extentions.GravityPoint;
using AlvoNo.Revit.Extentions.Utilities;
using AlvoNo.Revit.RAS.Classes.Area;
using AlvoNo.Revit.RAS.Forms;
using AlvoNo.Revit.SmartFloors.ExternalCommands;
using AlvoNo.Revit.SmartFloors.FloorCreationManager;
using AlvoNo.Revit.SmartFloors.Persistance;
using AlvoNo.Survey.BusinessLogic;
using AlvoNo.Utilities;
using AlvoNo.Utilities.AppDomainUtils;
using Autodesk.Revit.DB;
using Form = System.Windows.Forms.Form;
using Autodesk.Revit.UI;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace AlvoNo.Revit.SmartFloors.Core
{
    /// <summary>
    /// Holds its inputs and outputs in public fields rather than parameters, so uiApp, action and
    /// elements must be set before Start, and Result and message are read after it returns.
    /// </summary>
    public class Core
    {
        /// <summary>
        /// Outcome reported to the caller. StartProtected sets it to Failed first, so an early
        /// return or an unmatched action leaves Failed.
        /// </summary>
        public Result Result;
        /// <summary>
        /// Must point at an application with an active UI document, because StartProtected reads
        /// ActiveUIDocument without a null check.
        /// </summary>
        public UIApplication uiApp = null;

        UIDocument _uidoc = null;
        /// <summary>
        /// Passed by ref to the external command handlers, which may write an error text into it
        /// for the caller.
        /// </summary>
        public string message = null;

        public ElementSet elements = null;

        /// <summary>
        /// Selects the branch in StartProtected's switch. The match is exact and case-sensitive,
        /// and an unknown value runs no command. For the gravity-point actions it is also the
        /// localization key used to name the transaction and the group.
        /// </summary>
        public string action = null;
        public string actionParam = null;
        /// <summary>
        /// Created only by the two gravity-point cases. It and _tr stay null for every other
        /// action, which keeps the finalization block after the switch from running.
        /// </summary>
        TransactionGroup _transactionGroup = null;
        Transaction _tr = null;


        public string TransactionName;
        Document _doc = null;

        /// <summary>
        /// Entry point. The licensing wrapper is handed StartWithProtection as a callback instead
        /// of calling it directly, so the command body runs only through that wrapper.
        /// </summary>
        public void Start()
        {
            Licenses.LaunchProtectedTool(StartWithProtection);
        }

        /// <summary>
        /// Checks the floor-tool license before any work is done. The command body runs only if
        /// this check returns normally.
        /// </summary>
        public void StartWithProtection()
        {
            Licenses.CheckForSmartFloorsLicense();
            StartProtected();
        }

        /// <summary>
        /// Resets culture and language first, so localized strings and decimal parsing are
        /// consistent before any UI or document work. It then sets up the app domain, stops early
        /// on global errors, runs the selected action, and for the gravity-point actions closes the
        /// transaction pair according to the outcome.
        /// </summary>
        public void StartProtected()
        {
            // The culture is restored to the original before the English decimal format is
            // applied, so number formatting does not depend on what an earlier command left
            // behind.
            Ac.Mui.Utils.Culture.ResetCurrentCultureToOriginal();
            Ac.Mui.Localization.Language = ConfigAppDomain.GetDesiredLanguage("en"); //The default language is English
            Ac.Mui.Utils.Culture.SetEnglishDecimalNumberFormat();

            // Both fields read the same active UI document. If no document is open, this throws
            // before any configuration is done.
            _doc = this.uiApp.ActiveUIDocument.Document;
            _uidoc = this.uiApp.ActiveUIDocument;

            ConfigAppDomain.InitAppDomain(Ac.Mui.Localization.Language, Properties.Resources.ApplicationData_ProductF18, Properties.Resources.ApplicationData_SubProductF18, Commands.EHelpWeb.GetHelpURL(), CurrentComponent.Component.DisplayName);
            ConfigAppDomain.SetComponentName(CurrentComponent.Component.Definition.Name);

            // Failed is the default until a branch assigns a real outcome. That way the early
            // return on global errors, and any action string matching no case, report failure.
            this.Result = Result.Failed;
            if (AlvoNo.Revit.Extentions.Utilities.GlobalErrorHandler.HaveGlobalErrors())
                return;

            // The installed component can be null. The null-conditional then passes null as the
            // library location into the lookup.
            ConfigAppDomain.SetComponentLibaryPath(LibraryUtilities.GetInstalledLibraryLocation(CurrentComponent.InstalledComponent?.LibraryLocation));
            Ac.Mui.Localization.DebugMode = false;

            switch (this.action)
            {
                case "InsertFloors":
                    {
                        // The ref message and elements are passed straight through, so any text
                        // the handler writes becomes visible to this instance's caller.
                        this.Result = ExternalCommandInsertUpdateFloors.InserUpdateFloorsExecute(uiApp, ref message, elements);
                        break;
                    }
                case "Update":
                    {
                        this.Result = ExternalCommandUpdate.EditSmartExecute(uiApp, ref message, elements);
                        break;
                    }
                case "CommandChangeSupport":
                    {
                        this.Result = ExternalCommandChangeSupport.EditSmartExecute(uiApp, ref message, elements);
                        break;
                    }
                case "CutFloor":
                    {
                        this.Result = ExternalCommandCutFloor.CurFloorExecute(uiApp, ref message, elements);
                        break;
                    }
                case "CommandVoidSpacingDataConfiguration":
                    {
                        this.Result = ExternalCommandVoidSpacingDataConfiguration.ConfigureVoidSpacingData(uiApp, ref message, elements);
                        break;
                    }
                case "InsertVoid":
                    {
                        this.Result = ExternalCommandInsertVoid.InsertVoidSpaicing(uiApp, ref message, elements);
                        break;
                    }
                case "CommandInsertOpenings":
                    {
                        this.Result = ExternalCommandInsertOpenings.InsertOpenings(uiApp, ref message, elements);
                        break;
                    }
                case "CommandFloorPlacementConfiguration":
                    {
                        // Both the configuration dialog and the two modeless browsers below return
                        // Cancelled when they do nothing. For the browsers that is also the case
                        // when their window is already open.
                        this.Result = InvokeFloorPlacementConfiguration(uiApp, ref message, elements);
                        break;
                    }
                case "CommandPlaceFloor":
                    {
                        this.Result = PlacedFloorsModeless(uiApp);
                        break;
                    }
                case "CommandModifyPlacedFloors":
                    {
                        this.Result = ModifyPlacedFloors(uiApp);
                        break;
                    }
                case "cInsertGravityPoints":
                    {
                        // The group is started before the inner transaction. On success the
                        // transaction is committed and the group merged into one undo step; on
                        // failure both are rolled back, in that order, after the switch.
                        _transactionGroup = new TransactionGroup(uiApp.ActiveUIDocument.Document);
                        _transactionGroup.Start(ConfigAppDomain.GetComponentDisplayName());
                        _tr = new Transaction(uiApp.ActiveUIDocument.Document, ConfigAppDomain.GetComponentDisplayName());
                        // The transaction name is the localized text of the action string. For
                        // example, "cInsertGravityPoints" is looked up as a localization key.
                        _tr.Start(Localization.GetString(action));

                        this.Result = InsertGravityPoints(uiApp);
                        break;
                    }
                case "cInsertOneGravityPoint":
                    {
                        _transactionGroup = new TransactionGroup(uiApp.ActiveUIDocument.Document);
                        _transactionGroup.Start(ConfigAppDomain.GetComponentDisplayName());
                        _tr = new Transaction(uiApp.ActiveUIDocument.Document, ConfigAppDomain.GetComponentDisplayName());
                        _tr.Start(Localization.GetString(action));

                        this.Result = InsertOneGravityPoint(uiApp);
                        break;
                    }
            }


            // Acts only if both objects exist and the inner transaction is still Started. If the
            // handler already committed or rolled back _tr itself, the group is left untouched
            // here.
            if (_transactionGroup != null && _tr != null && _tr.GetStatus() == TransactionStatus.Started)
            {
                if (this.Result == Result.Succeeded)
                {
                    // The group is renamed to the localized action before merging, so the undo
                    // history shows one entry named after the command.
                    _transactionGroup.SetName(Localization.GetString(action));
                    try
                    {
                        // A failed commit is swallowed, and the group is still merged afterwards.
                        _tr.Commit();
                    }
                    catch
                    {

                    }
                    _transactionGroup.Assimilate();
                }
                else
                {
                    try
                    {
                        // A failed rollback of the inner transaction is swallowed so that the
                        // group rollback below still runs.
                        _tr.RollBack();
                    }
                    catch
                    {

                    }
                    _transactionGroup.RollBack();
                }
            }

            // Runs after every action, whether it succeeded, failed or was cancelled, but not
            // after the early return on global errors.
            SurveyHelper.InitializeSurvey();
        }

        /// <summary>
        /// Inserts gravity points for floor elements. It returns Cancelled unless a suitable
        /// generic family is available and a selection is obtained, either taken from the current
        /// selection or asked from the user. The checks go left to right, so the user is not
        /// prompted when no family exists.
        /// </summary>
        public static Result InsertGravityPoints(UIApplication uiApp)
        {
            var gp = new GravityPointManager(uiApp, Localization.GetString("menuItemInsertGravityPoints"), false, LibraryUtilities.GetLibraryLocation(uiApp.ActiveUIDocument.Document.DisplayUnitSystem, ConfigAppDomain.GetComponentLibaryPath(), true));
            // Both the allowed categories and the allowed selection categories are limited to
            // floors, so only floor elements take part.
            gp.AllowedCategories = new List<long>() { (long)BuiltInCategory.OST_Floors };
            gp.AllowedSelectionCategories = new[] { BuiltInCategory.OST_Floors };
            if (gp.CheckIfAnyGenericFamilyIsAvailableForInsertionAsGravityPoint() && gp.RetrieveOrPromptToGetSelectedElements())
            {
                gp.FillAllDocumentsInformation();
                // Document information is filled before insertion, and InsertGravityPointsByMass's
                // result is passed up as this command's outcome.
                return gp.InsertGravityPointsByMass();
            }

            return Result.Cancelled;
        }

        /// <summary>
        /// Same flow as InsertGravityPoints, except for its title key and the third constructor
        /// argument, which is true here and false there.
        /// </summary>
        public static Result InsertOneGravityPoint(UIApplication uiApp)
        {
            var gp = new GravityPointManager(uiApp, Localization.GetString("menuItemInsertOneGravityPoint"), true, LibraryUtilities.GetLibraryLocation(uiApp.ActiveUIDocument.Document.DisplayUnitSystem, ConfigAppDomain.GetComponentLibaryPath(), true));
            gp.AllowedCategories = new List<long>() { (long)BuiltInCategory.OST_Floors };
            gp.AllowedSelectionCategories = new[] { BuiltInCategory.OST_Floors };
            if (gp.CheckIfAnyGenericFamilyIsAvailableForInsertionAsGravityPoint() && gp.RetrieveOrPromptToGetSelectedElements())
            {
                gp.FillAllDocumentsInformation();
                return gp.InsertGravityPointsByMass();
            }
            return Result.Cancelled;
        }

        /// <summary>
        /// Shows the floor placement configuration dialog inside its own transaction. OK commits
        /// and returns Succeeded; any other dialog result rolls back and returns Cancelled.
        /// </summary>
        public static Result InvokeFloorPlacementConfiguration(UIApplication uiApp, ref string message, ElementSet elements)
        {
            var activeView = uiApp.ActiveUIDocument.ActiveView;
            var tr = new Transaction(uiApp.ActiveUIDocument.Document);
            // A newly constructed Revit transaction is Uninitialized, so in practice this check
            // always lets Start run.
            if (tr.GetStatus() == TransactionStatus.Uninitialized)
                tr.Start(Localization.GetString("commandFloorPlacementConfiguration"));
            try
            {
                FloorInsertionConfiguration configForm = new FloorInsertionConfiguration() { Text = Localization.GetString("commandFloorPlacementConfiguration") };
                configForm.groupBoxConfiguration.Text = Localization.GetString("groupBoxDefaultConfiguration");
                configForm.uiApp = uiApp;
                // The default button is made visible and relabeled "Create", and the insert button
                // is relabeled "OK". The dialog's own handlers decide what each button does.
                configForm.buttonDefault.Visible = true;
                configForm.buttonDefault.Text = Localization.GetString("buttonCreate");
                configForm.buttonInsertArea.Text = Localization.GetString("buttonOk");
                if (configForm.ShowDialog() == DialogResult.OK)
                {
                    // Commit and rollback happen only while Started, in case the dialog's code
                    // already ended the transaction.
                    if (tr.GetStatus() == TransactionStatus.Started)
                        tr.Commit();
                    return Result.Succeeded;
                }
                else
                {
                    if (tr.GetStatus() == TransactionStatus.Started)
                        tr.RollBack();
                    return Result.Cancelled;
                }
            }
            catch (Exception)
            {
                if (tr != null)
                {
                    // Rolls back only in states where a rollback is allowed. A transaction that is
                    // already committed or rolled back is left alone.
                    if (tr.GetStatus() == TransactionStatus.Error || tr.GetStatus() == TransactionStatus.Pending || tr.GetStatus() == TransactionStatus.Started)
                        tr.RollBack();
                }
                // Hides a progress bar that may still be on screen from inside the dialog, so a
                // failure does not leave it open.
                if (AlvoNo.ProgressBar.Progress.IsShown)
                {
                    AlvoNo.ProgressBar.Progress.Hide();
                }
                // Any exception is reported as Cancelled, not Failed, and the exception is
                // discarded.
                return Result.Cancelled;
            }

        }

        /// <summary>
        /// Creates floors from room boundaries using the saved rules configuration. The
        /// configuration is looked up in three places in turn: the user's saved file, then the
        /// shipped default file, which is copied into the user file, then a freshly generated
        /// default. Floors are inserted only when a floor type name can be read from the default
        /// rule set.
        /// </summary>
        private Result PlaceFloorsByRoomBoundaries(UIApplication uiApp, ref string message, ElementSet elements)
        {
            var activeView = uiApp.ActiveUIDocument.ActiveView;
            var tr = new Transaction(uiApp.ActiveUIDocument.Document);
            if (tr.GetStatus() == TransactionStatus.Uninitialized)
                tr.Start(Localization.GetString("commandFloorPlacementConfiguration"));
            try
            {
                FloorInsertionConfiguration filConf = new FloorInsertionConfiguration();
                filConf.uiApp = uiApp;
                // The first lookup reads the user's saved rules file. Null means it is missing or
                // could not be read.
                var conf = (AlvoNo.Revit.RAS.Forms.RulesParametrsSerializationInfo)ApplicationData.DeserializeXml(
                    typeof(AlvoNo.Revit.RAS.Forms.RulesParametrsSerializationInfo), FloorInsertionConfiguration.FileNameForRules, true);
                if (conf == null)
                {
                    try
                    {
                        // Second lookup: the default rules file under the program data folder's
                        // "Default Configurations" directory. When found, it is saved as the
                        // user's copy, so later runs find it in the first lookup.
                        var defaultConfFilename = Path.Combine(CurrentComponent.ProgramDataFolder, "Default Configurations", FloorInsertionConfiguration.FileNameForRules);
                        conf = (AlvoNo.Revit.RAS.Forms.RulesParametrsSerializationInfo)ApplicationData.DeserializeXmlFromPath(
                        typeof(AlvoNo.Revit.RAS.Forms.RulesParametrsSerializationInfo), defaultConfFilename, false);
                        ApplicationData.SerializeXml(conf, FloorInsertionConfiguration.FileNameForRules);
                    }
                    catch { conf = null; } //If no default configuration ignore
                }
                if (conf == null)
                {
                    // Third lookup: generates a default configuration on disk, then reads it back
                    // through the same user-file path as the first lookup.
                    FloorInsertionConfiguration.InitializeDefaultConfigurationForFloors();
                    conf = (AlvoNo.Revit.RAS.Forms.RulesParametrsSerializationInfo)ApplicationData.DeserializeXml(
                        typeof(AlvoNo.Revit.RAS.Forms.RulesParametrsSerializationInfo), FloorInsertionConfiguration.FileNameForRules, true);
                }
                if (conf != null)
                {
                    // When this returns false, a "no floor types" warning is shown, but the method
                    // still commits and returns Succeeded below.
                    if (filConf.ClearIfNotExistAndAddNewFloorTypesKeyValuePairToFloorTypeParameter(conf))
                    {
                        RuleParameterSet set = AlvoNo.Revit.RAS.Forms.AreasInsertConfigurationForm.GetDefaultConfiguration(conf).rulesParameters;
                        // The floor type name comes from the default rule set under a built-in
                        // parameter id. An empty or whitespace value stops the command before any
                        // floors are created.
                        string floorTypeName3 = set.GetValueString((BuiltInParameter)(-1002050));

                        if (string.IsNullOrWhiteSpace(floorTypeName3))
                        {
                            // The progress display is hidden before the message box, so the dialog
                            // is not covered by it.
                            AlvoNo.Revit.Extentions.Utilities.ProgressUtilities.Hide();
                            MessageBox.Show(Localization.GetString("messagePleaseDefineFloorTypeInConfiguration"), ConfigAppDomain.GetComponentDisplayName(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                            if (tr.GetStatus() == TransactionStatus.Started)
                                tr.RollBack();
                            return Result.Cancelled;
                        }

                        // The rule set must be stored on the form before
                        // InsertFloorsByRoomBoundaries, which is passed only the type name.
                        filConf.activeParameterSet = set;

                        filConf.InsertFloorsByRoomBoundaries(floorTypeName3);
                    }
                    else
                    {
                        AlvoNo.Revit.Extentions.Utilities.ProgressUtilities.Hide();
                        MessageBox.Show(Localization.GetString("messageNoFloorTypes"), ConfigAppDomain.GetComponentDisplayName(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                // This point is also reached when all three configuration lookups gave null.
                // Nothing is inserted in that case, yet the method commits and reports Succeeded.
                if (tr.GetStatus() == TransactionStatus.Started)
                    tr.Commit();
                return Result.Succeeded;
            }
            catch (Exception)
            {
                if (tr != null)
                {
                    if (tr.GetStatus() == TransactionStatus.Error || tr.GetStatus() == TransactionStatus.Pending || tr.GetStatus() == TransactionStatus.Started)
                        tr.RollBack();

                }
                if (AlvoNo.ProgressBar.Progress.IsShown)
                    AlvoNo.ProgressBar.Progress.Hide();

                return Result.Cancelled;
            }

        }

        /// <summary>
        /// Opens the modeless browser over floors that carry smart-floor insertion data, with room
        /// info attached to each floor. Only one such window is allowed: if a form named
        /// "MODIFY2_TEST" is already open, it is brought to the front and the call returns
        /// Cancelled.
        /// </summary>
        public static Result ModifyPlacedFloors(UIApplication uiApp)
        {
            Form f = FormUtilities.GetFormOpen("MODIFY2_TEST");
            if (f != null)
            {
                FormUtilities.ActivateForm(f);
                return Result.Cancelled;
            }

            // Registers the queue that the modeless window uses to send work back into Revit. This
            // must happen before the runner opens the form.
            TaskExecutor.SetModellesTaskExecutor(Runner.EnqueueTask, "AlvoNo.Revit.Extentions.Modeless_Task_Executor");
            var r = new ModifyModlessFormControls.Runner(uiApp, Localization.GetString("CommandModifyPlacedFloors"));

            // Only floors for which HasInfo is true are listed. CollectRoomInfo adds the room data
            // that the cell formatter later compares against.
            r.FilterElementFunction = SmartFloorsInsertionData.HasInfo;
            r.CollectAdditionalInfoForElement = SmartFloorsInsertionData.CollectRoomInfo;


            r.CellFormatting += DataGridView_CellFormatting;

            r.FormDefaultParameters = DefaultInitialParameters();
            r.FormDefaultGrouping = DefaultInitialGrouping();

            var control = new Modify2CommonCommandsCntrollerModless();
            // Limits the browser to the floors category. The false flag is also passed to the
            // library path lookup, where the gravity-point commands pass true.
            r.ModifyElementsModless(control, LibraryUtilities.GetLibraryLocation(uiApp.ActiveUIDocument.Document.DisplayUnitSystem, ConfigAppDomain.GetComponentLibaryPath(), false), new HashSet<long>() { (long)BuiltInCategory.OST_Floors }, false);
            // The form may not be created, and then the extra floor buttons and the close handler
            // are skipped while the method still returns Succeeded.
            if (r.modifyFormBimTreeModless != null)
            {
                AddFloorManagementButtons(r.modifyFormBimTreeModless.elementBrowser, false);
                r.modifyFormBimTreeModless.FormClosing += modifyFormModless_FormClosing;
            }
            return Result.Succeeded;
        }


        /// <summary>
        /// When the browser closes, a companion window named "FormElementsBidInsert" that may have
        /// been opened from it is closed as well.
        /// </summary>
        private static void modifyFormModless_FormClosing(object sender, FormClosingEventArgs e)
        {
            FormUtilities.CloseForm("FormElementsBidInsert");
        }

        /// <summary>
        /// Colors and locks cells in the floor browser. Each row carries two hidden cells: a set of
        /// parameter names the row may edit, and the element info. A cell whose column is not in
        /// that set, or whose element is read-only, is shaded and made read-only unless its column
        /// is already read-only. The element's room state is then checked, and a missing room or a
        /// floor that differs from its room gets its own color.
        /// </summary>
        private static void DataGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                DataGridView gv = ((DataGridView)sender);

                try
                {
                    HashSet<string> paramsFFoundOnIndex = (HashSet<string>)gv.Rows[e.RowIndex].Cells["AGAElementHIDParameters"].Value;
                    ElementInfoCS elem = (ElementInfoCS)gv.Rows[e.RowIndex].Cells["AGAElementHid"].Value;

                    // Both conditions lead to locking. For example, a column named "Type" that is
                    // missing from the row's set is locked even when the element itself is
                    // editable.
                    if (!paramsFFoundOnIndex.Contains(gv.Columns[e.ColumnIndex].Name) || elem.ReadOnly) //Parameter will be autpopulated from FF && Read only for crewation by this Column
                    {
                        if (!gv.Columns[e.ColumnIndex].ReadOnly)// Not readonly parameters
                        {
                            e.CellStyle.BackColor = Wpf.Controls.SharedResourcesExtensions.GetColor(Wpf.Styles.ThemeResourceKey.ControlElementContainer_BackColorOnlyReadByParameter);
                            gv.Rows[e.RowIndex].Cells[e.ColumnIndex].ReadOnly = true;
                        }
                    }

                    // These colors are assigned after the read-only shading, so on a cell that
                    // matches both, the room-state color replaces the read-only color.
                    if (elem.Room == null)
                    {
                        e.CellStyle.BackColor = Wpf.Controls.SharedResourcesExtensions.GetColor(Wpf.Styles.ThemeResourceKey.ControlElementContainer_BackColorOnlyReadModifyFloorParamNoRoom);
                    }
                    else if (SmartFloorsInsertionData.CheckForDifference(elem))
                    {
                        // A differing floor is colored only when a room exists. A floor without a
                        // room gets only the no-room color and is not compared.
                        e.CellStyle.BackColor = Wpf.Controls.SharedResourcesExtensions.GetColor(Wpf.Styles.ThemeResourceKey.ControlElementContainer_BackColorOnlyReadModifyFloorParamDiffersFromRoom);
                    }
                }
                catch { }

            }
            catch { }

        }

        /// <summary>
        /// Default columns for the floor browser: two built-in parameters, each shown as a string.
        /// Their ids are given as raw numbers and grouped under Geometry and Constraints.
        /// </summary>
        private static List<ParameterInfo> DefaultInitialParameters()
        {
            var res = new List<ParameterInfo>();
            var k = new ParameterInfo(LabelUtils.GetLabelFor((BuiltInParameter)(-1001900)), StorageType.String);
            k.ParameterId = -1001900L;
            k.BuiltinParam = (BuiltInParameter)(-1001900);
            // If the group label cannot be resolved, Group stays unset, and the parameter is still
            // added to the list.
            try
            {
                k.Group = LabelUtils.GetLabelForGroup(GroupTypeId.Geometry);
            }
            catch { }
            res.Add(k);

            var l = new ParameterInfo(LabelUtils.GetLabelFor((BuiltInParameter)(-1001951)), StorageType.String);
            l.ParameterId = -1001951L;
            l.BuiltinParam = (BuiltInParameter)(-1001951);
            try
            {
                l.Group = LabelUtils.GetLabelForGroup(GroupTypeId.Constraints);
            }
            catch { }
            res.Add(l);

            return res;
        }

        /// <summary>
        /// Default grouping for the floor browser: "Common" holds Level and Type, and
        /// "Architectural" holds Room Name and Room Number. The grouping is keyed by display names.
        /// </summary>
        private static Dictionary<string, List<string>> DefaultInitialGrouping()
        {
            var gr = new Dictionary<string, List<string>>();

            gr.Add("Common", new List<string>());
            gr["Common"].Add("Level");
            gr["Common"].Add("Type");

            gr.Add("Architectural", new List<string>());
            gr["Architectural"].Add("Room Name");
            gr["Architectural"].Add("Room Number");



            return gr;
        }

        /// <summary>
        /// Room version of ModifyPlacedFloors. It lists rooms for which AreNotZero is true,
        /// attaches floor info to each, and opens the browser with the room-mode floor buttons. It
        /// shares the "MODIFY2_TEST" single-window check, so this browser and the floor browser
        /// cannot be open at the same time.
        /// </summary>
        public static Result PlacedFloorsModeless(UIApplication uiApp)
        {
            Form f = FormUtilities.GetFormOpen("MODIFY2_TEST");
            if (f != null)
            {
                FormUtilities.ActivateForm(f);
                return Result.Cancelled;
            }

            TaskExecutor.SetModellesTaskExecutor(Runner.EnqueueTask, "AlvoNo.Revit.Extentions.Modeless_Task_Executor");
            var r = new ModifyModlessFormControls.Runner(uiApp, Localization.GetString("commandPlaceFloor"));

            // The lambda only forwards to AreNotZero. CollectFloorInfo supplies the Floor
            // reference that DataGridView_CellFormattingRooms checks.
            r.FilterElementFunction = (e) => SpatialElementUtils.AreNotZero(e);
            r.CollectAdditionalInfoForElement = SmartFloorsInsertionData.CollectFloorInfo;


            r.CellFormatting += DataGridView_CellFormattingRooms;

            r.FormDefaultParameters = DefaultInitialParametersRooms();
            r.FormDefaultGrouping = DefaultInitialGroupingRooms();

            var control = new Modify2CommonCommandsCntrollerModless();
            r.ModifyElementsModless(control, LibraryUtilities.GetLibraryLocation(uiApp.ActiveUIDocument.Document.DisplayUnitSystem, ConfigAppDomain.GetComponentLibaryPath(), false), new HashSet<long>() { (long)BuiltInCategory.OST_Rooms }, false);
            if (r.modifyFormBimTreeModless != null)
            {
                // The true flag puts the floor manager control into room mode. The floor browser
                // passes false.
                AddFloorManagementButtons(r.modifyFormBimTreeModless.elementBrowser, true);
                r.modifyFormBimTreeModless.FormClosing += modifyFormModless_FormClosing;
            }
            return Result.Succeeded;
        }

        /// <summary>
        /// Puts the floor manager control next to the grid on the left panel. The grid's column
        /// span is reduced to one, which frees column 1 of row 0 for the control. Layout is
        /// suspended during the change and then performed once. Any exception stops the remaining
        /// steps without a message.
        /// </summary>
        private static void AddFloorManagementButtons(ElementBrowserModify2 elementBrowser, bool byRoom)
        {
            try
            {
                elementBrowser.bidBrowser.tableLayoutPanelLeftSide.SuspendLayout();
                elementBrowser.bidBrowser.tableLayoutPanelLeftSide.SetColumnSpan(elementBrowser.bidBrowser.dataGridView, 1);
                UCFloorManager c = new UCFloorManager(elementBrowser, byRoom);
                elementBrowser.bidBrowser.tableLayoutPanelLeftSide.Controls.Add(c, 1, 0);
                c.Dock = DockStyle.Fill;

                try
                {
                    // When the installed package language is "ru", the form is made 150 pixels
                    // wider. A failure here is ignored, so the rest of the setup still runs.
                    if (CurrentComponent.InstalledComponent?.Package.Language == "ru")
                    {
                        Form form = ((Control)elementBrowser).FindForm();
                        form.Width = form.Width + 150;
                    }
                }
                catch { }


                // Layout resumes without an immediate pass and then runs one explicit
                // PerformLayout, so the panel is arranged once, after all changes.
                elementBrowser.bidBrowser.tableLayoutPanelLeftSide.ResumeLayout(performLayout: false);
                elementBrowser.bidBrowser.tableLayoutPanelLeftSide.PerformLayout();
                //элемент лейбл для контроля количества выбранных селекторов
                elementBrowser.labelNumberOfRows.Text = Localization.GetString("lableNumberofEements", "Number of Elements:");


            }
            catch { }
        }

        /// <summary>
        /// Room-browser counterpart of DataGridView_CellFormatting. The locking rule is the same,
        /// but the coloring depends on whether a floor exists for the room. Rooms without a floor
        /// keep the default or read-only color, and rooms with a floor are colored as differing or
        /// as matching.
        /// </summary>
        private static void DataGridView_CellFormattingRooms(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                DataGridView gv = ((DataGridView)sender);

                try
                {
                    HashSet<string> paramsFFoundOnIndex = (HashSet<string>)gv.Rows[e.RowIndex].Cells["AGAElementHIDParameters"].Value;
                    ElementInfoCS elem = (ElementInfoCS)gv.Rows[e.RowIndex].Cells["AGAElementHid"].Value;

                    if (!paramsFFoundOnIndex.Contains(gv.Columns[e.ColumnIndex].Name) || elem.ReadOnly) //Parameter will be autpopulated from FF && Read only for creation by this Column
                    {
                        if (!gv.Columns[e.ColumnIndex].ReadOnly)// Not readonly parameters
                        {
                            e.CellStyle.BackColor = Wpf.Controls.SharedResourcesExtensions.GetColor(Wpf.Styles.ThemeResourceKey.ControlElementContainer_BackColorOnlyReadByParameter);
                            gv.Rows[e.RowIndex].Cells[e.ColumnIndex].ReadOnly = true;
                        }
                    }
                    // With a floor present, the assignment here replaces the read-only shade set
                    // above, so the match or difference color is what shows.
                    if (elem.Floor != null) //Floor is created for this room
                    {
                        if (SmartFloorsInsertionData.CheckForDifference(elem))
                        {
                            e.CellStyle.BackColor = Wpf.Controls.SharedResourcesExtensions.GetColor(Wpf.Styles.ThemeResourceKey.ControlElementContainer_BackColorOnlyReadModifyFloorParamDiffersFromRoom);
                        }
                        else
                        {
                            e.CellStyle.BackColor = Wpf.Controls.SharedResourcesExtensions.GetColor(Wpf.Styles.ThemeResourceKey.ControlElementContainer_BackColorOnlyReadPlaceFloorParamEqualsRoom);
                        }
                    }
                }
                catch { }

            }
            catch { }
        }

        /// <summary>
        /// Default columns for the room browser: room area and room perimeter, both shown as
        /// strings and both grouped under Geometry.
        /// </summary>
        private static List<ParameterInfo> DefaultInitialParametersRooms()
        {
            var res = new List<ParameterInfo>();
            //Area = -1006902

            var k = new ParameterInfo(LabelUtils.GetLabelFor(BuiltInParameter.ROOM_AREA), StorageType.String);
            k.ParameterId = (long)BuiltInParameter.ROOM_AREA;
            k.BuiltinParam = BuiltInParameter.ROOM_AREA;
            try
            {
                k.Group = LabelUtils.GetLabelForGroup(GroupTypeId.Geometry);
            }
            catch { }
            res.Add(k);

            //Perimeter = -1006917

            var l = new ParameterInfo(LabelUtils.GetLabelFor(BuiltInParameter.ROOM_PERIMETER), StorageType.String);
            l.ParameterId = (long)BuiltInParameter.ROOM_PERIMETER;
            l.BuiltinParam = BuiltInParameter.ROOM_PERIMETER;
            try
            {
                l.Group = LabelUtils.GetLabelForGroup(GroupTypeId.Geometry);
            }
            catch { }
            res.Add(l);

            return res;
        }

        /// <summary>
        /// Room-browser grouping. It matches the floor grouping except that "Common" holds only
        /// Level, without Type.
        /// </summary>
        private static Dictionary<string, List<string>> DefaultInitialGroupingRooms()
        {
            var gr = new Dictionary<string, List<string>>();

            gr.Add("Common", new List<string>());
            gr["Common"].Add("Level");

            gr.Add("Architectural", new List<string>());
            gr["Architectural"].Add("Room Name");
            gr["Architectural"].Add("Room Number");



            return gr;
        }
    }
}
