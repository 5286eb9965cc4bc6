/*
 * Adds two context-menu commands to the element browser grid that rebuild selected floors from
 * their rooms. One command reuses the rule parameter set stored on each floor, and the other
 * applies the default rules read from an XML configuration file. InitController inserts the menu
 * items once, and Grid_Opening re-evaluates whether they are enabled each time the menu opens.
 * Each click handler captures the selection and passes a task to the task executor. The task
 * clears ExecuteUpdater, wraps all work in one modeless transaction with a sub-transaction per
 * element, then refreshes the browser, restores the updater and shows a report of elements that
 * could not be inserted.
 */
using AlvoNo.ElementExtentions;
using AlvoNo.ElementUtils;
using AlvoNo.Revit.Extentions.Common.Controls;
using AlvoNo.Revit.Extentions.Common.Controls.Modify2.Controllers;
using AlvoNo.Revit.Extentions.Utilities;
using AlvoNo.Revit.RAS;
using AlvoNo.Revit.RAS.Classes.Area;
using AlvoNo.Revit.RAS.Forms;
using AlvoNo.Revit.SmartFloors.Persistance;
using AlvoNo.Utilities;
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using AppDomainUtils = AlvoNo.Utilities.AppDomainUtils;

namespace AlvoNo.Revit.SmartFloors.FloorCreationManager
{
    /// <summary>
    ///  Updater for smart floors
    /// </summary>
    public class BimTreeMenuControllerUpdate : Modify2CommonCommandsCntrollerModless
    {
        #region Fields

        /// <summary>
        /// Both items are created in InitalizeMenu, so they stay null until InitController has run;
        /// Grid_Opening checks both for null before touching them.
        /// </summary>
        private ToolStripMenuItem menuItemUpdateFloorGeometry;
        private ToolStripMenuItem menuItemUpdateFloorByCurrentConfiguration;

        #endregion

        public bool UseTransaction = false;

        public override void InitController(ref ElementBrowserModify2 elementBrowser)
        {
            // The flags below are assigned before base.InitController runs, and the custom items
            // are added only after it, so they are inserted into the menu as the base setup leaves
            // it.
            _elementBrowser = elementBrowser;

            GridContextMenu = elementBrowser.bidBrowser.GridContextMenu;
            // Subscribed here so enablement is recomputed from the current selection on every
            // opening, not once at startup.
            GridContextMenu.Opening += Grid_Opening;
            createClassificationMenu = false;
            createClassificationMenuCuneco = false;

            isModlessForm = true;

            base.InitController(ref elementBrowser);
            InitalizeMenu();
        }
        /// <summary>
        /// Initialize the context menu
        /// </summary>
        private void InitalizeMenu()
        {
            // The insert index defaults to the top of the menu. If "menuItemDeleteRows" sits at a
            // position above 0, the index moves one past it. For example, if delete is at 3, the
            // new items go at 4. If delete is at 0, the index stays 0 and the new items go before
            // it.
            int indexInsert = 0;
            if (GridContextMenu.Items.ContainsKey("menuItemDeleteRows"))
            {
                indexInsert = GridContextMenu.Items.IndexOfKey("menuItemDeleteRows");

                if (indexInsert > 0)
                {
                    indexInsert++;
                }
            }

            // Update 2 menu item
            menuItemUpdateFloorByCurrentConfiguration = new ToolStripMenuItem();
            menuItemUpdateFloorByCurrentConfiguration.Name = "menuItemUpdateFloorByCurrentConfiguration";
            menuItemUpdateFloorByCurrentConfiguration.Size = new System.Drawing.Size(203, 22);
            menuItemUpdateFloorByCurrentConfiguration.Text = Ac.Mui.Localization.GetString("menuItemUpdateFloorByCurrentConfiguration");
            menuItemUpdateFloorByCurrentConfiguration.Click += menuItemUpdateFloorByCurrentConfiguration_Click;
            // Every insert uses the same index, so each later insert pushes the earlier ones down.
            // The final order is separator, geometry update, configuration update, then whatever
            // item previously held that index.
            GridContextMenu.Items.Insert(indexInsert, menuItemUpdateFloorByCurrentConfiguration);

            menuItemUpdateFloorGeometry = new ToolStripMenuItem();
            menuItemUpdateFloorGeometry.Name = "menuItemUpdateFloorGeometry";
            menuItemUpdateFloorGeometry.Size = new System.Drawing.Size(203, 22);
            menuItemUpdateFloorGeometry.Text = Ac.Mui.Localization.GetString("menuItemUpdateFloorGeometry");
            menuItemUpdateFloorGeometry.Click += menuItemUpdateFloorGeometry_Click;
            GridContextMenu.Items.Insert(indexInsert, menuItemUpdateFloorGeometry);

            GridContextMenu.Items.Insert(indexInsert, new ToolStripSeparator());

        }
        #region Events
        /// <summary>
        /// Enable the update menu items when the context menu opens
        /// </summary>
        private void Grid_Opening(object sender, EventArgs e)
        {
            // Exceptions are swallowed so the menu still opens; the items keep whatever Enabled
            // state was set before the failure.
            try
            {
                if (menuItemUpdateFloorGeometry != null && menuItemUpdateFloorByCurrentConfiguration != null)
                {
                    // Both items start disabled and are enabled only for a non-empty selection in
                    // which every element has a room.
                    menuItemUpdateFloorGeometry.Enabled = false;
                    menuItemUpdateFloorByCurrentConfiguration.Enabled = false;

                    var selectedElement = _elementBrowser.GetSelectedElementInfoCSList();
                    if (selectedElement.Count > 0)
                    {
                        // The loop stops at the first element without a room. For the others it
                        // counts how many CheckForDifference flags. Example: with three selected
                        // elements that all have rooms and two of them flagged, the counter is 2,
                        // not 3, so only the configuration item is enabled.
                        var roomEmpty = false;
                        var counterForDifferenceEnable = 0;

                        foreach (var ele in selectedElement)
                        {
                            if (ele.Room == null)
                            {
                                roomEmpty = true;
                                break;
                            }
                            else
                            {
                                if (SmartFloorsInsertionData.CheckForDifference(ele))
                                {
                                    counterForDifferenceEnable++;
                                }
                            }
                        }

                        if (!roomEmpty)
                        {
                            menuItemUpdateFloorByCurrentConfiguration.Enabled = true;

                            if(counterForDifferenceEnable== selectedElement.Count)
                            {
                                menuItemUpdateFloorGeometry.Enabled = true;
                            }
                        }
                    }
                }
            }
            catch
            { }
        }
        /// <summary>
        /// Handle update click. 
        /// </summary>
        private void menuItemUpdateFloorGeometry_Click(object sender, EventArgs e)
        {

            // The selection is read on the handler's thread before the task is queued; the lambda
            // then works on this captured list.
            List<ElementInfoCS> selectedElements = _elementBrowser.GetSelectedElementInfoCSList();
            if (selectedElements != null && selectedElements.Count > 0)
            {
                AlvoNo.Common.Excecutors.AppDomainBasedStatic.TaskExecutor.ExecuteTaskModalOrModless(() => menuItemUpdateFloorGeometry_ClickTask(selectedElements), "");


            }
        }
        /// <summary>
        /// Updated floor by current geomerty of rooms
        /// </summary>
        private void menuItemUpdateFloorGeometry_ClickTask(List<ElementInfoCS> selectedElements)
        {
            // ExecuteUpdater stays false for the whole rebuild and is set back to true after both
            // the success and the failure paths.
            _elementBrowser.ExecuteUpdater = false;

            // Collects every element CreateFloors could not insert, with its error, across all
            // elements; the report at the end is built from this list.
            var notInsertedElements = new List<Tuple<Element, FloorInsertionConfiguration.FloorInsertionError>>();


            // One modeless transaction wraps all per-element sub-transactions. It is committed
            // normally on success, or with true if an exception escapes the loop.
            StartTransactionForModeless(menuItemUpdateFloorGeometry.Text);

            try
            {
                FloorCreationManager floorCreationManager = new FloorCreationManager();
                floorCreationManager.uiApp = _elementBrowser.uiApp;

                var allCount = selectedElements.Count;
                var currentIndex = 1;

                ProgressUtilities.ShowProgress(Ac.Mui.Localization.GetString("messageInsertingFloors"), true, false);
                ProgressUtilities.SetStatus(Ac.Mui.Localization.GetString("messagePreparingData"));
                ProgressUtilities.AllowProgressChange = false;

                // The counter is sized to the whole selection, and the comment shows
                // "current/total". For example, the second of five elements shows "2/5". Elements
                // without a room still advance it.
                ProgressUtilities.InitCounter(allCount, true);


                foreach (var ele in selectedElements)
                {
                    ProgressUtilities.IncrementProgressCounter(true);
                    ProgressUtilities.SetComment(string.Format("{0}/{1}", currentIndex, allCount), true);

                    currentIndex++;

                    if (ele.Room != null)
                    {
                        // Each element gets its own sub-transaction, so a failure on one element
                        // undoes only that element's changes while the outer transaction
                        // continues.
                        var subTr = new Autodesk.Revit.DB.SubTransaction(_elementBrowser.uiApp.ActiveUIDocument.Document);
                        subTr.Start();
                        try
                        {
                            // The floor is rebuilt from the parameter set stored on the element
                            // itself. Elements with no stored data, or with an empty
                            // RuleParameters list, are left unchanged because their
                            // sub-transaction is rolled back.
                            var smartFloorsInsertionDataOld = SmartFloorsInsertionData.GetInfoFromElement(ele.Element);

                            if (smartFloorsInsertionDataOld != null && smartFloorsInsertionDataOld.ParameterSet != null &&
                                smartFloorsInsertionDataOld.ParameterSet.RuleParameters != null && smartFloorsInsertionDataOld.ParameterSet.RuleParameters.Count > 0)
                            {
                                var floor = ele.Element as Autodesk.Revit.DB.Floor;
                                if (floor != null)
                                {
                                    // The replacement floor keeps the type of the floor it
                                    // replaces.
                                    floorCreationManager.InsertionFloorType = floor.FloorType;

                                    var updatedElements = new Autodesk.Revit.DB.ElementSet();
                                    floorCreationManager.CreateFloors(new List<Autodesk.Revit.DB.Architecture.Room> { ele.Room },
                                                                        smartFloorsInsertionDataOld.ParameterSet, ref updatedElements, ref notInsertedElements);

                                    // The old floor is deleted and the sub-transaction committed
                                    // only when CreateFloors reports exactly one element. A count
                                    // of zero or of several leads to rollback, which removes any
                                    // new floors and keeps the original.
                                    if (updatedElements != null && updatedElements.Size == 1)
                                    {
                                        DocumentUtils.DeleteElement(floor);
                                        subTr.Commit();
                                    }
                                }
                            }
                        }
                        catch
                        { }

                        // Every path that did not commit ends here and is rolled back: missing
                        // data, an element that is not a Floor, an unexpected count, or a
                        // swallowed exception.
                        if (subTr != null && subTr.GetStatus() == Autodesk.Revit.DB.TransactionStatus.Started)
                            subTr.RollBack();
                    }
                }

                ProgressUtilities.Hide(true);

                CommitModelessTransaction();
            }
            catch 
            {
                CommitModelessTransaction(true);
            }

            // Hide is called again here so that the exception path, which skips the call inside
            // the try, also closes the progress display.
            ProgressUtilities.Hide(true);
           

            // The browser is refreshed only after the outer transaction has been closed, so it
            // reads the final document state.
            _elementBrowser.RefreshDataHEAVY(true, true);

            _elementBrowser.ExecuteUpdater = true;

            // The report covers failures collected from all processed elements.
            NotInsertedElementsViewer.ShowNotInsertedElementsReport(_elementBrowser.uiApp, notInsertedElements);
        }
        /// <summary>
        /// Updated floor by current configuration
        /// </summary>
        private void menuItemUpdateFloorByCurrentConfiguration_Click(object sender, EventArgs e)
        {
            try
            {
                List<ElementInfoCS> selectedElements = _elementBrowser.GetSelectedElementInfoCSList();
                if (selectedElements != null && selectedElements.Count > 0)
                {
                    // The default rules are deserialized from the rules file in application data.
                    // A null result shows the message asking for a floor type, and no task is
                    // started. An empty floor type dictionary also starts nothing and shows no
                    // message.
                    RulesParametrsSerializationInfo defaultRps = (RulesParametrsSerializationInfo)AppDomainUtils.ApplicationData.DeserializeXml(typeof(RulesParametrsSerializationInfo), 
                                                                                                                                        FloorInsertionConfiguration.FileNameForRules,true);
                    if (defaultRps != null)
                    {
                        // These floor types are keyed by string; the task looks them up with the
                        // ELEM_TYPE_PARAM value taken from the default rules.
                        var floorTypesDic = FloorUtils.GetFloorTypesDictionary(_elementBrowser.uiApp.ActiveUIDocument.Document);
                        if (floorTypesDic != null && floorTypesDic.Count > 0)
                        {
                            AlvoNo.Common.Excecutors.AppDomainBasedStatic.TaskExecutor.ExecuteTaskModalOrModless(() => menuItemUpdateFloorByCurrentConfiguration_ClickTask(selectedElements,  defaultRps, floorTypesDic), "");
                        }
                    }
                    else
                    {
                        MessageBox.Show(Ac.Mui.Localization.GetString("messagePleaseDefineFloorTypeInConfiguration"), AppDomainUtils.ConfigAppDomain.GetComponentDisplayName(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
            catch
            { }
        }
        /// <summary>
        /// Updated floor by current configuration
        /// </summary>
        private void menuItemUpdateFloorByCurrentConfiguration_ClickTask(List<ElementInfoCS> selectedElements, 
                                                RulesParametrsSerializationInfo defaultRps, Dictionary<string,Autodesk.Revit.DB.FloorType> floorTypesDic)
        {

            _elementBrowser.ExecuteUpdater = false;

            var notInsertedElements = new List<Tuple<Element, FloorInsertionConfiguration.FloorInsertionError>>();


            StartTransactionForModeless(menuItemUpdateFloorByCurrentConfiguration.Text);

            try
            {
                // The default rule set is derived once and reused for every element, whereas the
                // geometry update uses the set stored on each floor.
                RuleParameterSet ruleParameterSetDefault = AreasInsertConfigurationForm.GetDefaultConfiguration(defaultRps).rulesParameters;
               // The floor type key comes from the configuration. If the dictionary lacks this
               // key, the whole operation stops before any element is processed.
               string floorTypeHash = ruleParameterSetDefault.GetValueString(Autodesk.Revit.DB.BuiltInParameter.ELEM_TYPE_PARAM);

                ProgressUtilities.ShowProgress(Ac.Mui.Localization.GetString("messageInsertingFloors"), true, false);
                ProgressUtilities.SetStatus(Ac.Mui.Localization.GetString("messagePreparingData"));
                ProgressUtilities.AllowProgressChange = false;

                FloorCreationManager  floorCreationManager = new FloorCreationManager();
                floorCreationManager.uiApp = _elementBrowser.uiApp;

                // When the key is missing, the else branch hides progress, closes the transaction
                // with true, shows the message, restores the updater and returns, skipping the
                // refresh and the report.
                if (floorTypesDic.ContainsKey(floorTypeHash))
                {
                    floorCreationManager.InsertionFloorType = floorTypesDic[floorTypeHash];

                    var allCount = selectedElements.Count;
                    var currentIndex = 1;
                    ProgressUtilities.InitCounter(allCount, true);

                    foreach (var ele in selectedElements)
                    {
                        ProgressUtilities.IncrementProgressCounter(true);
                        ProgressUtilities.SetComment(string.Format("{0}/{1}", currentIndex, allCount), true);

                        currentIndex++;

                        if (ele.Room != null)
                        {
                            // As in the geometry update, each element's changes are isolated in
                            // their own sub-transaction.
                            var subTr = new Autodesk.Revit.DB.SubTransaction(_elementBrowser.uiApp.ActiveUIDocument.Document);
                            subTr.Start();
                            try
                            {
                                // There is no check for stored insertion data here. Any selected
                                // Floor with a room is rebuilt using the configured floor type and
                                // default rules.
                                var floor = ele.Element as Autodesk.Revit.DB.Floor;
                                if (floor != null)
                                {
                                    var updatedElements = new Autodesk.Revit.DB.ElementSet();
                                    floorCreationManager.CreateFloors(new List<Autodesk.Revit.DB.Architecture.Room> { ele.Room },
                                                                        ruleParameterSetDefault, ref updatedElements, ref notInsertedElements);

                                    // The same rule applies as in the geometry update: only a
                                    // single created floor replaces the old one; otherwise
                                    // everything is rolled back.
                                    if (updatedElements != null && updatedElements.Size == 1)
                                    {
                                        DocumentUtils.DeleteElement(floor);
                                        subTr.Commit();
                                    }
                                }
                            
                            }
                            catch
                            { }

                            // Uncommitted sub-transactions, including those whose element is not a
                            // Floor, are rolled back here.
                            if (subTr != null && subTr.GetStatus() == Autodesk.Revit.DB.TransactionStatus.Started)
                                subTr.RollBack();
                        }
                    }

                    ProgressUtilities.Hide(true);
                    CommitModelessTransaction();
                }
                else
                {
                    ProgressUtilities.Hide(true);
                    CommitModelessTransaction(true);
                    MessageBox.Show(Ac.Mui.Localization.GetString("messagePleaseDefineFloorTypeInConfiguration"), AppDomainUtils.ConfigAppDomain.GetComponentDisplayName(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    _elementBrowser.ExecuteUpdater = true;
                    return;
                }

            }
            catch 
            { 
                // On an exception, the transaction is closed with true and execution falls through
                // to the refresh, updater restore and report below.
                ProgressUtilities.Hide(true);
                CommitModelessTransaction(true);
            }

            ProgressUtilities.Hide(true);

            // This path refreshes with RefreshAllData, whereas the geometry update uses
            // RefreshDataHEAVY.
            _elementBrowser.RefreshAllData(true);

            _elementBrowser.ExecuteUpdater = true;

            // The report is shown whether the loop completed or failed partway, listing the
            // failures collected up to that point.
            NotInsertedElementsViewer.ShowNotInsertedElementsReport(_elementBrowser.uiApp, notInsertedElements);
        }

        #endregion

    }
}
