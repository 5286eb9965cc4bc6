/*
 * Adds three floor commands to the element browser's grid context menu and runs them on the
 * selected rows: placing floors in rooms that have none, rebuilding existing floors from the rule
 * parameters stored on each floor, and rebuilding them from the current saved configuration.
 * InitController hooks the menu's Opening event and inserts the items, and Grid_Opening enables
 * each item from the selection just before the menu shows. The click handlers collect the selected
 * rows; the two that need settings also load the rules XML and the document's floor types, then
 * hand a task to ModalExecutor. Each task turns off the browser's updater and works inside one
 * modeless transaction. On its main path it then refreshes the browser and shows a report of the
 * elements that got no floor.
 */
using Ac.AppApi;
using Ac.Mui;
using Ac.Products;
using Ac.Products.Licence;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using AlvoNo.Common.Excecutors.AppDomainBasedStatic;
using AlvoNo.ElementExtentions;
using AlvoNo.ElementUtils;
using AlvoNo.ProgressBar;
using AlvoNo.Revit.Extentions;
using AlvoNo.Revit.Extentions.Common.Controls;
using AlvoNo.Revit.Extentions.Common.Controls.Modify2.Controllers;
using AlvoNo.Revit.Extentions.Utilities;
using AlvoNo.Revit.RAS.Classes.Area;
using AlvoNo.Revit.RAS.Forms;
using AlvoNo.Revit.SmartFloors.Persistance;
using AlvoNo.Utilities.AppDomainUtils;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ModalExecutor = AlvoNo.Common.Excecutors.AppDomainBasedStatic.TaskExecutor;
using Action = System.Action;
using Element = Autodesk.Revit.DB.Element;
using Autodesk.Revit.UI;
using AlvoNo.Licensing;
using AlvoNo.Survey;
using AlvoNo.Utilities;
using AlvoNo.Common;
using System.Numerics;
using AlvoNo.Wpf.Controls;
using AppDomainUtils = AlvoNo.Utilities.AppDomainUtils;

namespace AlvoNo.Revit.SmartFloors.FloorCreationManager
{
    /// <summary>
    /// Controller for the modeless element browser. It calls StartTransactionForModeless and
    /// CommitModelessTransaction, which are not defined here, and adds only the floor commands.
    /// </summary>
    public class BimTreeMenuControllerPlace : Modify2CommonCommandsCntrollerModless
    {
        /// <summary>
        /// Set in InitalizeMenu. Grid_Opening checks all three for null, so an Opening event raised
        /// before the menu is built changes nothing.
        /// </summary>
        private ToolStripMenuItem menuItemPlaceFloors;
        private ToolStripMenuItem menuItemUpdateFloorGeometry;
        private ToolStripMenuItem menuItemUpdateFloorByCurrentConfiguration;

        public bool UseTransaction;

        /// <summary>
        /// Hooks Opening and sets the three flags before the base call, so base initialization runs
        /// with them already in place; the floor items are added last.
        /// </summary>
        public override void InitController(ref ElementBrowserModify2 elementBrowser)
        {
            _elementBrowser = elementBrowser;
            GridContextMenu = elementBrowser.bidBrowser.GridContextMenu;
            ((ToolStripDropDown)GridContextMenu).Opening += Grid_Opening;

            createClassificationMenu = false;
            createClassificationMenuCuneco = false;
            isModlessForm = true;
            base.InitController(ref elementBrowser);
            
            // Runs after base.InitController, so the lookup for menuItemDeleteRows sees the menu
            // as the base call leaves it.
            InitalizeMenu();
        }

        private void InitalizeMenu()
        {
            // Insertion point for the floor block. With menuItemDeleteRows at index 3, the block
            // starts at 4, right after it. When that item is at index 0 or absent, the block goes
            // to the top, since 0 is not incremented.
            int index = 0;
            if (GridContextMenu.Items.ContainsKey("menuItemDeleteRows"))
            {
                index = GridContextMenu.Items.IndexOfKey("menuItemDeleteRows");
                if (index > 0)
                {
                    index++;
                }
            }

            // separator
            GridContextMenu.Items.Insert(index, new ToolStripSeparator());

            //// Update floors by Current Configuration
            menuItemUpdateFloorByCurrentConfiguration = new ToolStripMenuItem();
            // Every item is inserted at the same index, so each new one lands above the previous
            // one. The final order is separator, place floors, update geometry, update by current
            // configuration, separator.
            menuItemUpdateFloorByCurrentConfiguration.Name = "menuItemUpdateFloorByCurrentConfiguration";
            menuItemUpdateFloorByCurrentConfiguration.Size = new System.Drawing.Size(203, 22);
            menuItemUpdateFloorByCurrentConfiguration.Text = Localization.GetString("menuItemUpdateFloorByCurrentConfiguration");
            menuItemUpdateFloorByCurrentConfiguration.Click += menuItemUpdateFloorByCurrentConfiguration_Click;
            GridContextMenu.Items.Insert(index, menuItemUpdateFloorByCurrentConfiguration);

            ////  UpdateFloor
            menuItemUpdateFloorGeometry = new ToolStripMenuItem();
            menuItemUpdateFloorGeometry.Name = "menuItemUpdateFloorGeometry";
            menuItemUpdateFloorGeometry.Size = new System.Drawing.Size(203, 22);
            menuItemUpdateFloorGeometry.Text = Localization.GetString("menuItemUpdateFloorGeometry");
            menuItemUpdateFloorGeometry.Click += menuItemUpdateFloorGeometry_Click;
            GridContextMenu.Items.Insert(index, menuItemUpdateFloorGeometry);

            //// PlaceFloor
            menuItemPlaceFloors = new ToolStripMenuItem();
            menuItemPlaceFloors.Name = "menuItemPlaceFloors";
            menuItemPlaceFloors.Size = new System.Drawing.Size(203, 22);
            menuItemPlaceFloors.Text = Localization.GetString("commandPlaceFloor");
            menuItemPlaceFloors.Click += menuItemPlaceFloors_Click;
            GridContextMenu.Items.Insert(index, menuItemPlaceFloors);

            //// separator
            GridContextMenu.Items.Insert(index, new ToolStripSeparator());
        }


        private void Grid_Opening(object sender, EventArgs e)
        {
            try
            {
                // Default state is both update items off and place floors on; the selection scan
                // below may flip them.
                if (menuItemUpdateFloorGeometry != null && menuItemUpdateFloorByCurrentConfiguration != null && menuItemPlaceFloors != null)
                {
                    //// Отсекаем лишние пункты, чтобы пользователь по дури ничего лишнего не натворил
                    menuItemUpdateFloorGeometry.Enabled = false;
                    menuItemUpdateFloorByCurrentConfiguration.Enabled = false;
                    menuItemPlaceFloors.Enabled = true;

                    //Получение выделенных элементов
                    List<ElementInfoCS> FloorsToProcess = _elementBrowser.GetSelectedElementInfoCSList();
                    // With nothing selected, the defaults stand.
                    if (FloorsToProcess.Count > 0)
                    {
                        bool findFloorWithoutValues = false;
                        int numberOfSelectedRowsWithUnchangedValuesForFloor = 0;
                        int numberOfFloorRows = 0;
                        // The loop stops at the first row with no Floor, so numberOfFloorRows then
                        // falls short of the count. Example: three rows whose second has no floor
                        // give numberOfFloorRows 1 and findFloorWithoutValues true, so only place
                        // floors stays enabled.
                        foreach (ElementInfoCS elementInfoCS in FloorsToProcess)
                        {
                            if (elementInfoCS.Floor == null)
                            {
                                findFloorWithoutValues = true;
                                break;
                            }

                            numberOfFloorRows++;
                            // Counts rows for which CheckForDifference returns true. The geometry
                            // update is enabled only if that holds for every selected row and
                            // every row has a floor.
                            if (SmartFloorsInsertionData.CheckForDifference(elementInfoCS))
                            {
                                numberOfSelectedRowsWithUnchangedValuesForFloor++;
                            }
                        }

                        if (!findFloorWithoutValues)
                        {
                            //// показываем пункт Update Floor by Current Configuration если у всех элементов есть Floor
                            menuItemUpdateFloorByCurrentConfiguration.Enabled = true;
                            if (numberOfSelectedRowsWithUnchangedValuesForFloor == FloorsToProcess.Count)
                            {
                                menuItemUpdateFloorGeometry.Enabled = true;
                            }
                        }


                        // Place floors is disabled only when every selected row already has a
                        // floor.
                        if (numberOfFloorRows == FloorsToProcess.Count)
                        {
                            //// Скрываем пункт Place Floor, если у всех элементов уже есть Floor
                            menuItemPlaceFloors.Enabled = false;
                        }
                    }

                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Gathers the selection, the saved rules and the document's floor types on the UI side,
        /// then passes them to the task. Missing rules show a message, while an empty floor type
        /// dictionary ends the command with no message.
        /// </summary>
        private void menuItemPlaceFloors_Click(object sender, EventArgs e)
        {
            List<ElementInfoCS> selectedElements;
            RulesParametrsSerializationInfo ds;
            Dictionary<string, FloorType> floorTypesDic;


            try
            {
                selectedElements = _elementBrowser.GetSelectedElementInfoCSList();
                if (selectedElements != null && selectedElements.Count > 0)
                {
                    // Reads the rules configuration from FileNameForRules; a null result means no
                    // settings were saved.
                    ds = (RulesParametrsSerializationInfo)ApplicationData.DeserializeXml(typeof(RulesParametrsSerializationInfo), FloorInsertionConfiguration.FileNameForRules, true);

                    //// Если не задали настройки для вставки подборок - то выходим из команды
                    if (ds != null)
                    {
                        floorTypesDic = FloorUtils.GetFloorTypesDictionary(_elementBrowser.uiApp.ActiveUIDocument.Document);
                        if (floorTypesDic != null && floorTypesDic.Count > 0)
                        {
                            // The lambda captures this selection list, rules object and
                            // dictionary, so the task works on what was gathered at click time.
                            ModalExecutor.ExecuteTaskModalOrModless(() => { menuItemPlaceFloors_ClickTask(selectedElements, ds, floorTypesDic); }, AppDomainUtils.ApplicationData.GetFeatureDisplayString());
                        }
                    }
                    else
                    {
                        MessageBox.Show(Localization.GetString("messagePleaseDefineFloorTypeInConfiguration"), AppDomainUtils.ConfigAppDomain.GetComponentDisplayName(), MessageBoxButtons.OK, MessageBoxIcon.Information);

                    }



                }
            }
            catch { }
        }

        private void menuItemPlaceFloors_ClickTask(List<ElementInfoCS> selectedElements, RulesParametrsSerializationInfo ds, Dictionary<string, FloorType> floorTypesDic)
        {
            // Turned off while floors are edited. It is set back to true before the browser
            // refresh and on the missing-type path.
            _elementBrowser.ExecuteUpdater = false;

            List<Tuple<Element, FloorInsertionConfiguration.FloorInsertionError>> notInsertedElements = new List<Tuple<Element, FloorInsertionConfiguration.FloorInsertionError>>();
            // The menu item's text names the outer transaction. The exits below end it through
            // CommitModelessTransaction, passing false on success and true on the other paths.
            StartTransactionForModeless(menuItemPlaceFloors.Text);
            try
            {
                // The floor type comes from the default configuration's ROOM_FINISH_FLOOR value.
                // If the document has no type with that name, the user is asked to define one and
                // nothing is changed.
                RuleParameterSet rp = AreasInsertConfigurationForm.GetDefaultConfiguration(ds).rulesParameters;
                string floorTypeName = rp.GetValueString(BuiltInParameter.ROOM_FINISH_FLOOR);

                if (floorTypesDic.ContainsKey(floorTypeName))
                {
                    FloorCreationManager fcm = new FloorCreationManager();
                    fcm.uiApp = _elementBrowser.uiApp;
                    fcm.InsertionFloorType = floorTypesDic[floorTypeName];

                    int totalElements = selectedElements.Count;

                    List<Room> elementsToProcess = new List<Room>();
                    try
                    {
                        // делим на элементы этажи которые будем менять и которые не надо менять
                        for (int i = selectedElements.Count - 1; i >= 0; i--)
                        {
                            if (selectedElements[i] != null && selectedElements[i].Floor != null)
                            {
                                notInsertedElements.Add(new Tuple<Element, FloorInsertionConfiguration.FloorInsertionError>(selectedElements[i].Element, FloorInsertionConfiguration.FloorInsertionError.RoomAlreadyContainsFloor));
                            }
                            else
                            {
                                elementsToProcess.Add(selectedElements[i].Element as Room);
                            }
                        }
                    }
                    catch { }

                    if (elementsToProcess.Count > 0)
                    {
                        ProgressUtilities.ShowProgress(Localization.GetString("messageInsertingFloors"), true, false);

                        ProgressUtilities.SetStatus(Localization.GetString("messagePreparingData"));

                        ElementSet facelist = new ElementSet();

                        // CreateFloors fills facelist with the new floors and adds its own
                        // failures to notInsertedElements, which already holds the skipped rows.
                        fcm.CreateFloors(elementsToProcess, rp, ref facelist, ref notInsertedElements);

                        ProgressUtilities.Hide(true);
                        //// Для Наведение порядка - отображаем количество вставленных элементов
                        MessageBox.Show(string.Format(Localization.GetString("messageInsertedFloors"), facelist.Size, totalElements), AppDomainUtils.ConfigAppDomain.GetComponentName(), MessageBoxButtons.OK, MessageBoxIcon.Information);

                        CommitModelessTransaction(false);
                    }
                    else
                    {
                        // Nothing to create, so the transaction is ended with true and the report
                        // lists only rooms that already had floors. The method returns before the
                        // browser refresh.
                        ProgressUtilities.Hide(true);
                        CommitModelessTransaction(true);

                        NotInsertedElementsViewer.ShowNotInsertedElementsReport(_elementBrowser.uiApp, notInsertedElements);
                        return;
                    }
                }
                else
                {
                    ProgressUtilities.Hide(true);
                    CommitModelessTransaction(true);
                    MessageBox.Show(Localization.GetString("messagePleaseDefineFloorTypeInConfiguration"), AppDomainUtils.ConfigAppDomain.GetComponentDisplayName(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    _elementBrowser.ExecuteUpdater = true;
                    return;
                }

            }
            catch
            {
                // On an exception the transaction is ended with true, and execution still falls
                // through to the refresh and the report.
                ProgressUtilities.Hide(true);
                CommitModelessTransaction(true);
            }

            ProgressUtilities.Hide(true);
            // Reloads the browser rows so the new floors and their values show in the grid.
            _elementBrowser.RefreshDataHEAVY(true, true);

            _elementBrowser.ExecuteUpdater = true;


            NotInsertedElementsViewer.ShowNotInsertedElementsReport(_elementBrowser.uiApp, notInsertedElements);
        }


        /// <summary>
        /// Needs no saved configuration because each floor is rebuilt from data it carries, so only
        /// the selection is passed to the task.
        /// </summary>
        private void menuItemUpdateFloorGeometry_Click(object sender, EventArgs e)
        {
            List<ElementInfoCS> selectedElements = _elementBrowser.GetSelectedElementInfoCSList();
            if (selectedElements != null && selectedElements.Count > 0)
            {
                ModalExecutor.ExecuteTaskModalOrModless(() => { menuItemUpdateFloorGeometry_ClickTask(selectedElements); }, AppDomainUtils.ApplicationData.GetFeatureDisplayString());
            }
        }

        private void menuItemUpdateFloorGeometry_ClickTask(List<ElementInfoCS> selectedElements)
        {
            _elementBrowser.ExecuteUpdater = false;


            List<Tuple<Element, FloorInsertionConfiguration.FloorInsertionError>> notInsertedElements = new List<Tuple<Element, FloorInsertionConfiguration.FloorInsertionError>>();
            StartTransactionForModeless(menuItemUpdateFloorGeometry.Text);
            try
            {
                FloorCreationManager fcm = new FloorCreationManager();
                fcm.uiApp = _elementBrowser.uiApp;

                int totalElements = selectedElements.Count;

                // 1-based counter for the i/total comment shown on the progress bar.
                int floorIndexInCollection = 1;
                ProgressUtilities.ShowProgress(Localization.GetString("messageInsertingFloors"), true, false);
                ProgressUtilities.SetStatus(Localization.GetString("messagePreparingData"));
                ProgressUtilities.AllowProgressChange = false;
                ProgressUtilities.InitCounter(totalElements, true);

                // Every selected row advances the progress counter, including rows without a
                // floor, which are otherwise skipped.
                foreach (ElementInfoCS elementInfoCS in selectedElements)
                {
                    ProgressUtilities.IncrementProgressCounter(true);
                    ProgressUtilities.SetComment(string.Format("{0}/{1}", floorIndexInCollection, totalElements), true);
                    floorIndexInCollection++;

                    if (elementInfoCS.Floor != null)
                    {


                        // Each floor gets its own SubTransaction inside the outer one, so a failed
                        // rebuild of one floor is undone without losing the others.
                        SubTransaction trans = new SubTransaction(_elementBrowser.uiApp.ActiveUIDocument.Document);
                        trans.Start();

                        //Получение параметров из элемента
                        try
                        {
                            // Rule parameters are read back from the existing floor. A floor with
                            // no stored data or an empty parameter list is left as it is.
                            SmartFloorsInsertionData floorInsertionData = SmartFloorsInsertionData.GetInfoFromElement(elementInfoCS.Floor);

                            if (floorInsertionData != null && floorInsertionData.ParameterSet != null && floorInsertionData.ParameterSet.RuleParameters != null && floorInsertionData.ParameterSet.RuleParameters.Count > 0)
                            {
                                Floor flrOld = elementInfoCS.Floor;

                                if (flrOld != null)
                                {
                                    // The new floor keeps the old floor's type, not a type from
                                    // the configuration.
                                    fcm.InsertionFloorType = flrOld.FloorType;

                                    Autodesk.Revit.DB.ElementSet facelist = new Autodesk.Revit.DB.ElementSet();

                                    fcm.CreateFloors(new List<Room> { elementInfoCS.Element as Room }, floorInsertionData.ParameterSet, ref facelist, ref notInsertedElements);
                                    // The old floor is deleted and the step committed only when
                                    // exactly one new floor was created for the room. With zero or
                                    // more than one, nothing is committed here.
                                    if (facelist != null && facelist.Size == 1)
                                    {
                                        DocumentUtils.DeleteElement(flrOld);
                                        trans.Commit();
                                    }




                                }
                            }
                        }
                        catch
                        {
                        }
                        // Any step not committed above, including one that threw, is rolled back.
                        // That removes what CreateFloors made and keeps the old floor.
                        if (trans != null && trans.GetStatus() == TransactionStatus.Started)
                        {
                            trans.RollBack();
                        }
                    }
                }

                ProgressUtilities.Hide(true);

                // Ends the outer transaction with false after all rows. Per-row exceptions don't
                // reach the outer catch because they are caught inside the loop.
                CommitModelessTransaction(false);

            }
            catch
            {
                CommitModelessTransaction(true);
            }

            _elementBrowser.RefreshDataHEAVY(true, true);
            _elementBrowser.ExecuteUpdater = true;


            NotInsertedElementsViewer.ShowNotInsertedElementsReport(_elementBrowser.uiApp, notInsertedElements);
        }


        /// <summary>
        /// Same checks as place floors: saved rules must exist and the document must have floor
        /// types before the task runs.
        /// </summary>
        private void menuItemUpdateFloorByCurrentConfiguration_Click(object sender, EventArgs e)
        {
            List<ElementInfoCS> selectedElements;
            RulesParametrsSerializationInfo ds;
            Dictionary<string, FloorType> floorTypesDic;

            try
            {
                selectedElements = _elementBrowser.GetSelectedElementInfoCSList();
                if (selectedElements != null && selectedElements.Count > 0)
                {
                    ds = (RulesParametrsSerializationInfo)ApplicationData.DeserializeXml(typeof(RulesParametrsSerializationInfo), FloorInsertionConfiguration.FileNameForRules, true);

                    //// Если не задали настройки для вставки подборок - то выходим из команды
                    if (ds != null)
                    {
                        floorTypesDic = FloorUtils.GetFloorTypesDictionary(_elementBrowser.uiApp.ActiveUIDocument.Document);
                        if (floorTypesDic != null && floorTypesDic.Count > 0)
                        {
                            ModalExecutor.ExecuteTaskModalOrModless(() => { menuItemUpdateFloorByCurrentConfiguration_ClickTask(selectedElements, ds, floorTypesDic); }, AppDomainUtils.ApplicationData.GetFeatureDisplayString());
                        }
                    }
                    else
                    {
                        MessageBox.Show(Localization.GetString("messagePleaseDefineFloorTypeInConfiguration"), AppDomainUtils.ConfigAppDomain.GetComponentDisplayName(), MessageBoxButtons.OK, MessageBoxIcon.Information);

                    }
                }
            }
            catch
            {

            }
        }

        private void menuItemUpdateFloorByCurrentConfiguration_ClickTask(List<ElementInfoCS> selectedElements, RulesParametrsSerializationInfo ds, Dictionary<string, FloorType> floorTypesDic)
        {
            _elementBrowser.ExecuteUpdater = false;



            List<Tuple<Element, FloorInsertionConfiguration.FloorInsertionError>> notInsertedElements = new List<Tuple<Element, FloorInsertionConfiguration.FloorInsertionError>>();
            StartTransactionForModeless(menuItemUpdateFloorByCurrentConfiguration.Text);
            try
            {
                // Unlike the geometry update, every floor is rebuilt with the current default
                // configuration's parameters and the single floor type named by its
                // ROOM_FINISH_FLOOR value.
                RuleParameterSet rp = AreasInsertConfigurationForm.GetDefaultConfiguration(ds).rulesParameters;
                string floorTypeName = rp.GetValueString(BuiltInParameter.ROOM_FINISH_FLOOR);

                ProgressUtilities.ShowProgress(Localization.GetString("messageInsertingFloors"), true, false);
                ProgressUtilities.SetStatus(Localization.GetString("messagePreparingData"));
                ProgressUtilities.AllowProgressChange = false;

                FloorCreationManager fcm = new FloorCreationManager();
                fcm.uiApp = _elementBrowser.uiApp;
                // If that type name is missing in the document, no floor is touched. The progress
                // closes, the transaction ends with true and the user gets a message.
                if (floorTypesDic.ContainsKey(floorTypeName))
                {
                    fcm.InsertionFloorType = floorTypesDic[floorTypeName];

                    int totalElements = selectedElements.Count;

                    int floorIndexInCollection = 1;
                    ProgressUtilities.InitCounter(totalElements, true);

                    foreach (ElementInfoCS elementInfoCS in selectedElements)
                    {
                        ProgressUtilities.IncrementProgressCounter(true);
                        ProgressUtilities.SetComment(string.Format("{0}/{1}", floorIndexInCollection, totalElements), true);
                        floorIndexInCollection++;

                        if (elementInfoCS.Floor != null)
                        {


                            // Same per-row SubTransaction as in the geometry update: commit only
                            // when exactly one new floor replaced the old one, otherwise roll back
                            // below.
                            SubTransaction trans = new SubTransaction(_elementBrowser.uiApp.ActiveUIDocument.Document);
                            trans.Start();

                            try
                            {

                                Floor flrOld = elementInfoCS.Floor;

                                if (flrOld != null)
                                {
                                    Autodesk.Revit.DB.ElementSet facelistCreated = new Autodesk.Revit.DB.ElementSet();

                                    // notInsertedElements gathers CreateFloors failures across all
                                    // rows for the final report.
                                    fcm.CreateFloors(new List<Room> { elementInfoCS.Element as Room }, rp, ref facelistCreated, ref notInsertedElements);

                                    if (facelistCreated != null && facelistCreated.Size == 1)
                                    {
                                        DocumentUtils.DeleteElement(flrOld);
                                        trans.Commit();
                                    }
                                }
                            }
                            catch
                            {
                            }
                            if (trans != null && trans.GetStatus() == TransactionStatus.Started)
                            {
                                trans.RollBack();
                            }
                        }
                    }

                    ProgressUtilities.Hide(true);

                    CommitModelessTransaction(false);
                }
                else
                {
                    ProgressUtilities.Hide(true);
                    CommitModelessTransaction(true);
                    MessageBox.Show(Localization.GetString("messagePleaseDefineFloorTypeInConfiguration"), AppDomainUtils.ConfigAppDomain.GetComponentDisplayName(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    _elementBrowser.ExecuteUpdater = true;
                    return;

                }
            }
            catch
            {
                ProgressUtilities.Hide(true);
                CommitModelessTransaction(true);
            }

            // Also reached after an exception caught by the outer catch, so the browser is
            // refreshed and the updater turned back on in that case too.
            _elementBrowser.RefreshDataHEAVY(true, true);
            _elementBrowser.ExecuteUpdater = true;

            NotInsertedElementsViewer.ShowNotInsertedElementsReport(_elementBrowser.uiApp, notInsertedElements);
        }
    }
}
