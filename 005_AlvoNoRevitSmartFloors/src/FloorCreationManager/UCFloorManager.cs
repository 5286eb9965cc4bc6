/*
 * Hosts three floor action buttons and a color legend beside an element browser grid, and runs
 * floor placement and replacement in the active Revit document. The two-argument constructor picks
 * a mode: by rooms wires the room selection handler and all three click handlers, otherwise the
 * floor selection handler and two. Selection handlers enable buttons according to whether each
 * selected item has a linked room or floor and whether it differs from its stored insertion data.
 * Each click handler collects the selection and configuration, then passes a task to the task
 * executor. Each task pauses the browser updater, works inside one outer transaction, refreshes
 * the browser and reports elements it could not handle.
 */
namespace AlvoNo.Revit.SmartFloors.FloorCreationManager
{
    using Ac.Mui;
    using AlvoNo.ElementExtentions;
    using AlvoNo.ElementUtils;
    using AlvoNo.Revit.Extentions;
    using AlvoNo.Revit.Extentions.Common.Controls;
    using AlvoNo.Revit.Extentions.Utilities;
    using AlvoNo.Revit.RAS.Classes.Area;
    using AlvoNo.Revit.RAS.Forms;
    using AlvoNo.Revit.SmartFloors.Persistance;
    using AlvoNo.Utilities.AppDomainUtils;
    using AlvoNo.Wpf.Controls;
    using AlvoNo.Wpf.Styles;
    using Autodesk.Revit.DB;
    using Color = System.Drawing.Color;
    using Autodesk.Revit.DB.Architecture;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;

    /// <summary>
    /// ButtonManager for SmartFloors.
    /// </summary>
    public partial class UCFloorManager : UserControl
    {
        private ToolTip toolTipPlaceFloors;

        /// <summary>
        /// Source of the grid selection, of uiApp and of the selected ElementInfoCS list. Every
        /// handler reads it, so it must be set through the two-argument constructor before any
        /// event fires.
        /// </summary>
        public ElementBrowserModify2 ElementBrowser;

        /// <summary>
        /// Mode flag fixed by the constructor. It decides which handlers are wired, whether Place
        /// Floors is shown, which legend row is added and whether the green bitmaps are applied.
        /// </summary>
        private bool _byRooms = true;

        /// <summary>
        /// Gates both transaction helpers. It is true here, so every task opens and closes its own
        /// Transaction through StartTransactionForModeless and CommitModelessTransaction.
        /// </summary>
        private bool isModlessForm = true;

        /// <summary>
        /// The one outer transaction shared by StartTransactionForModeless and
        /// CommitModelessTransaction. A second start before the matching commit would replace this
        /// reference, so each task must call the two in pairs and in that order.
        /// </summary>
        Transaction _transaction;

        /// <summary>
        /// Gradient backgrounds built once in CreateBlueAndGreenBitmapsForButtons. Each color has a
        /// normal and a hover version, and the disabled bitmap is a flat gray shared by all
        /// buttons.
        /// </summary>
        Bitmap _bmpGreen;
        Bitmap _bmpGreenHover;
        Bitmap _bmpBlue;
        Bitmap _bmpBlueHover;
        Bitmap _bmpOrange;
        Bitmap _bmpOrangeHover;
        Bitmap _bmpDisabled;
        /// <summary>
        /// When false, both selection handlers return without touching the buttons. The tasks clear
        /// it while they disable the buttons and refresh the browser, so any selection change
        /// raised during that refresh leaves the buttons disabled.
        /// </summary>
        bool _makeCheck = true;

        /// <summary>
        /// Constructor.
        /// </summary>
        public UCFloorManager()
        {
            // Builds only the designer controls. The designer leaves all three buttons disabled
            // and Place Floors hidden, and no click or selection handlers are attached here.
            this.InitializeComponent();
        }

        /// <summary>
        /// Order matters here. The bitmaps are built and applied before any handler can run,
        /// SetTranslations then sets the texts and shows Place Floors in room mode, and the legend
        /// is filled last because it reads _byRooms.
        /// </summary>
        public UCFloorManager(ElementBrowserModify2 elementBrowser, bool byRooms) : this()
        {
            this.ElementBrowser = elementBrowser;
            _byRooms = byRooms;
            // The bitmaps are sized from buttonUpdateGeometry as it is at this point, after
            // InitializeComponent. All buttons share that size, so the same bitmaps serve every
            // button.
            this.AssigneColorsForButtons();
            if (byRooms)
            {
                // Room mode: each grid row is a room, item.Element is the room and item.Floor is
                // its linked floor.
                ElementBrowser.bidBrowser.dataGridView.SelectionChanged += new System.EventHandler(dataGridView_SelectionChangedRooms);
                this.buttonPlaceFloors.Click += new EventHandler(this.buttonPlaceFloorsByRoom_Click);
                this.buttonUpdateGeometry.Click += new EventHandler(this.buttonUpdateGeometryByRoom_Click);
                this.buttonUpdateByConfiguration.Click += new EventHandler(this.buttonUpdateByConfigurationByRoom_Click);
            }
            else
            {
                // Floor mode: each grid row is a floor, item.Element is the floor and item.Room is
                // its room. Place Floors gets no click handler in this mode and stays hidden.
                ElementBrowser.bidBrowser.dataGridView.SelectionChanged += new System.EventHandler(dataGridView_SelectionChangedFloors);
                this.buttonUpdateGeometry.Click += new EventHandler(this.buttonUpdateGeometryByFloors_Click);
                this.buttonUpdateByConfiguration.Click += new EventHandler(this.buttonUpdateByConfigurationByFloors_Click);
            }
            // Must follow handler wiring and precede any click, because the button texts set here
            // later become the names of the Revit transactions.
            this.SetTranslations();
            FillColorExplanations();
        }

        /// <summary>
        /// Styles a button only when both its normal and hover bitmaps exist. The normal bitmap is
        /// also stored in Tag, and EnableButton reads Tag to restore the color after a button was
        /// disabled. A button that is not styled keeps its default look and a null Tag.
        /// </summary>
        private void AssigneColorsForButtons()
        {
            this.CreateBlueAndGreenBitmapsForButtons(buttonUpdateGeometry.Width, buttonUpdateGeometry.Height);
            // The green Place Floors style is applied only in room mode, since that button is
            // hidden in floor mode.
            if (_byRooms)
            {
                if (_bmpGreen != null && _bmpGreenHover != null)
                {
                    this.buttonPlaceFloors.FlatStyle = FlatStyle.Flat;
                    this.buttonPlaceFloors.ForeColor = Color.White;
                    this.buttonPlaceFloors.BackgroundImage = _bmpGreen;
                    this.buttonPlaceFloors.Tag = _bmpGreen;
                    this.buttonPlaceFloors.MouseHover += this.buttonPlaceFloors_MouseHover;
                    this.buttonPlaceFloors.MouseLeave += this.buttonPlaceFloors_MouseLeave;
                }
            }
            if (_bmpBlue != null && _bmpBlueHover != null)
            {
                this.buttonUpdateByConfiguration.FlatStyle = FlatStyle.Flat;
                this.buttonUpdateByConfiguration.ForeColor = Color.White;
                this.buttonUpdateByConfiguration.BackgroundImage = _bmpBlue;
                this.buttonUpdateByConfiguration.Tag = _bmpBlue;
                this.buttonUpdateByConfiguration.MouseHover += this.buttonUpdateByConfiguration_MouseHover;
                this.buttonUpdateByConfiguration.MouseLeave += this.buttonUpdateByConfiguration_MouseLeave;
            }
            if(_bmpOrange != null && _bmpOrangeHover != null)
            {
                this.buttonUpdateGeometry.FlatStyle = FlatStyle.Flat;
                this.buttonUpdateGeometry.ForeColor = Color.White;
                this.buttonUpdateGeometry.BackgroundImage = _bmpOrange;
                this.buttonUpdateGeometry.Tag = _bmpOrange;  
                this.buttonUpdateGeometry.MouseHover += this.buttonUpdateGeometry_MouseHover;
                this.buttonUpdateGeometry.MouseLeave += this.buttonUpdateGeometry_MouseLeave;
            }
        }

        /// <summary>
        /// Restores the normal orange background when the pointer leaves, but only while enabled,
        /// so a disabled button keeps the gray set by EnableButton. The try swallows any failure,
        /// leaving the background unchanged.
        /// </summary>
        private void buttonUpdateGeometry_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                if (this.buttonUpdateGeometry.Enabled)
                {
                    this.buttonUpdateGeometry.BackgroundImage = _bmpOrange;
                }
            }
            catch { }
        }

        /// <summary>
        /// Shows the lighter orange hover bitmap. The Enabled check keeps hovering from replacing
        /// the disabled gray.
        /// </summary>
        private void buttonUpdateGeometry_MouseHover(object sender, EventArgs e)
        {
            try
            {
                if (this.buttonUpdateGeometry.Enabled)
                {
                    this.buttonUpdateGeometry.BackgroundImage = _bmpOrangeHover;
                }
            }
            catch { }
        }

        /// <summary>
        /// Blue counterpart of the leave handler. It restores _bmpBlue only while the button is
        /// enabled.
        /// </summary>
        private void buttonUpdateByConfiguration_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                if (this.buttonUpdateByConfiguration.Enabled)
                {
                    this.buttonUpdateByConfiguration.BackgroundImage = _bmpBlue;
                }
            }
            catch { }
        }

        /// <summary>
        /// Blue hover. It has the same Enabled guard so the disabled background survives hovering.
        /// </summary>
        private void buttonUpdateByConfiguration_MouseHover(object sender, EventArgs e)
        {
            try
            {
                if (this.buttonUpdateByConfiguration.Enabled)
                {
                    this.buttonUpdateByConfiguration.BackgroundImage = _bmpBlueHover;
                }
            }
            catch { }
        }

        /// <summary>
        /// Green leave handler for Place Floors, attached only in room mode.
        /// </summary>
        private void buttonPlaceFloors_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                if (this.buttonPlaceFloors.Enabled)
                {
                    this.buttonPlaceFloors.BackgroundImage = _bmpGreen;
                }
            }
            catch { }
        }

        /// <summary>
        /// Green hover for Place Floors. It is skipped while disabled.
        /// </summary>
        private void buttonPlaceFloors_MouseHover(object sender, EventArgs e)
        {
            try
            {
                if (this.buttonPlaceFloors.Enabled)
                {
                    this.buttonPlaceFloors.BackgroundImage = _bmpGreenHover;
                }
            }
            catch { }
        }

        /// <summary>
        /// Builds seven bitmaps of the given size, each filled top to bottom with a vertical linear
        /// gradient from the first color to the second. The hover versions use slightly lighter
        /// colors than their normal pair. Any exception clears the blue, green and disabled fields,
        /// which makes AssigneColorsForButtons skip those styles and makes EnableButton do nothing.
        /// </summary>
        private void CreateBlueAndGreenBitmapsForButtons(int width, int height)
        {
            try
            {
                _bmpGreen = new Bitmap(width, height);

                // The using blocks dispose only the Graphics and the brush after drawing. The
                // bitmap stays in its field for reuse as a button background.
                using (Graphics g = Graphics.FromImage(_bmpGreen))
                {
                    Rectangle rect = new Rectangle(0, 0, _bmpGreen.Width, _bmpGreen.Height);

                    // Example: the normal green runs from RGB 0,180,0 at the top edge to 0,80,0 at
                    // the bottom edge, so the button looks darker toward its base.
                    using (LinearGradientBrush brush = new LinearGradientBrush(rect, Color.FromArgb(0, 180, 0), Color.FromArgb(0, 80, 0), LinearGradientMode.Vertical))
                    {
                        g.FillRectangle(brush, rect);
                    }
                }
                // The hover green is 20 units lighter at both ends (0,200,0 to 0,100,0), which
                // gives a visible change on mouse hover.
                _bmpGreenHover = new Bitmap(width, height);
                using (Graphics g = Graphics.FromImage(_bmpGreenHover))
                {
                    Rectangle rect = new Rectangle(0, 0, _bmpGreenHover.Width, _bmpGreenHover.Height);

                    using (LinearGradientBrush brush = new LinearGradientBrush(rect, Color.FromArgb(0, 200, 0), Color.FromArgb(0, 100, 0), LinearGradientMode.Vertical))
                    {
                        g.FillRectangle(brush, rect);
                    }
                }
                // The blue pair is used for the update-by-configuration button.
                _bmpBlue = new Bitmap(width, height);
                using (Graphics g = Graphics.FromImage(_bmpBlue))
                {
                    Rectangle rect = new Rectangle(0, 0, _bmpBlue.Width, _bmpBlue.Height);

                    using (LinearGradientBrush brush = new LinearGradientBrush(rect, Color.FromArgb(40, 140, 240), Color.FromArgb(5, 40, 75), LinearGradientMode.Vertical))
                    {
                        g.FillRectangle(brush, rect);
                    }
                }
                _bmpBlueHover = new Bitmap(width, height);
                using (Graphics g = Graphics.FromImage(_bmpBlueHover))
                {
                    Rectangle rect = new Rectangle(0, 0, _bmpBlueHover.Width, _bmpBlueHover.Height);

                    using (LinearGradientBrush brush = new LinearGradientBrush(rect, Color.FromArgb(60, 160, 250), Color.FromArgb(25, 60, 95), LinearGradientMode.Vertical))
                    {
                        g.FillRectangle(brush, rect);
                    }
                }
                // The orange pair is used for the update-geometry button. Its hover version starts
                // lighter at 254,150,70.
                _bmpOrange = new Bitmap(width, height);
                using (Graphics g = Graphics.FromImage(_bmpOrange))
                {
                    Rectangle rect = new Rectangle(0, 0, _bmpOrange.Width, _bmpOrange.Height);

                    using (LinearGradientBrush brush = new LinearGradientBrush(rect, Color.FromArgb(254, 140, 40), Color.FromArgb(220, 100, 1), LinearGradientMode.Vertical))
                    {
                        g.FillRectangle(brush, rect);
                    }
                }
                _bmpOrangeHover = new Bitmap(width, height);
                using (Graphics g = Graphics.FromImage(_bmpOrangeHover))
                {
                    Rectangle rect = new Rectangle(0, 0, _bmpOrangeHover.Width, _bmpOrangeHover.Height);

                    using (LinearGradientBrush brush = new LinearGradientBrush(rect, Color.FromArgb(254, 150, 70), Color.FromArgb(254, 130, 30), LinearGradientMode.Vertical))
                    {
                        g.FillRectangle(brush, rect);
                    }
                }
                // The disabled bitmap is also required by EnableButton, which does nothing while
                // this field is null.
                _bmpDisabled = new Bitmap(width, height);
                using (Graphics g = Graphics.FromImage(_bmpDisabled))
                {
                    Rectangle rect = new Rectangle(0, 0, _bmpDisabled.Width, _bmpDisabled.Height);

                    // Both gradient ends are 224,224,224, so the result is a flat light gray
                    // rather than a gradient.
                    using (LinearGradientBrush brush = new LinearGradientBrush(rect, Color.FromArgb(224, 224, 224), Color.FromArgb(224, 224, 224), LinearGradientMode.Vertical))
                    {
                        g.FillRectangle(brush, rect);
                    }
                }
            }
            catch
            {
                _bmpBlue = null;
                _bmpBlueHover = null;
                _bmpGreen = null;
                _bmpGreenHover = null;
                _bmpDisabled = null;
            }
        }

        /// <summary>
        /// Sets Enabled and swaps the look together. Enabling restores the bitmap stored in Tag
        /// with white text, and disabling sets the flat gray bitmap with light gray text. If
        /// _bmpDisabled or the button is null, nothing changes, not even Enabled. A button with a
        /// null Tag only has Enabled toggled.
        /// </summary>
        private void EnableButton(bool enable, Button button)
        {
            if (_bmpDisabled != null && button != null)
            {
                button.Enabled = enable;
                if (button.Tag != null)
                {
                    if (enable)
                    {
                        Bitmap bmp = button.Tag as Bitmap;
                        if (bmp != null)
                        {
                            button.BackgroundImage = bmp;
                            button.ForeColor = Color.White;
                        }
                    }
                    else
                    {
                        button.BackgroundImage = _bmpDisabled;
                        button.ForeColor = Color.FromArgb(195, 195, 195);
                    }
                }
            }
        }

        /// <summary>
        /// Adds legend rows in a fixed order: three shared parameter colors, then the red
        /// changed-floor row, then one row that depends on the mode. The two mode checks are
        /// opposites, so exactly one of the green or orange rows is added.
        /// </summary>
        private void FillColorExplanations()
        {
            this.flowLayoutPanelColorValues.Controls.Add(GlobalColorValues.ColorValue_GroupingParameter());
            this.flowLayoutPanelColorValues.Controls.Add(GlobalColorValues.ColorValue_InstanceParameter());
            this.flowLayoutPanelColorValues.Controls.Add(GlobalColorValues.ColorValue_TypeParameter());
            ColorValue colorValueChangedFloor = new ColorValue(SharedResourcesExtensions.GetColor(ThemeResourceKey.TableRedMarkColor), Localization.GetString("labelChangedFloor"), "");
            this.flowLayoutPanelColorValues.Controls.Add(colorValueChangedFloor);
            if (this._byRooms)
            {
                // The green created-floor row appears only in room mode, where Place Floors can
                // create floors.
                ColorValue colorValueCreatedFloor = new ColorValue(SharedResourcesExtensions.GetColor(ThemeResourceKey.TableGreenMarkColor), Localization.GetString("labelCreatedFloor"), "");
                this.flowLayoutPanelColorValues.Controls.Add(colorValueCreatedFloor);
            }
            if (!this._byRooms)
            {
                // The orange missing-room row appears only in floor mode, where a floor row can
                // lack a room.
                ColorValue colorValueMissingRoomValue = new ColorValue(SharedResourcesExtensions.GetColor(ThemeResourceKey.TableOrangeMarkColor), Localization.GetString("labelMissingRoomFloor"), "");
                this.flowLayoutPanelColorValues.Controls.Add(colorValueMissingRoomValue);
            }
        }

        /// <summary>
        /// Floor-mode rule: both update buttons are disabled first and re-enabled only if every
        /// selected floor has a room. Update Geometry additionally needs every floor to differ from
        /// its stored insertion data. Example: three floors, all with rooms, two differing:
        /// configuration is enabled and geometry stays disabled. An empty selection or any
        /// exception leaves both buttons disabled.
        /// </summary>
        private void dataGridView_SelectionChangedFloors(object sender, EventArgs e)
        {
            try
            {
                if (_makeCheck)
                {
                    EnableButton(false, buttonUpdateGeometry);
                    EnableButton(false, buttonUpdateByConfiguration);
                    List<ElementInfoCS> allItems = ElementBrowser.GetSelectedElementInfoCSList();
                    if (allItems.Count > 0)
                    {
                        bool hasNullRoom = false;
                        int diffRoomsCount = 0;

                        // The loop stops at the first floor without a room. diffRoomsCount is then
                        // incomplete, but it is only used when no such floor was found, so the
                        // count is always over the full selection when it matters.
                        foreach (ElementInfoCS item in allItems)
                        {
                            if (item.Room == null)
                            {
                                hasNullRoom = true;
                                break;
                            }
                            if (SmartFloorsInsertionData.CheckForDifference(item))
                            {
                                diffRoomsCount++;
                            }
                        }
                        if (!hasNullRoom)
                        {
                            this.EnableButton(true, this.buttonUpdateByConfiguration);

                            if (diffRoomsCount == allItems.Count)
                            {
                                this.EnableButton(true, this.buttonUpdateGeometry);
                            }
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Captures the selection on the UI side and hands the work to the task executor. No
        /// configuration file is read, because each floor is rebuilt from its own stored parameter
        /// set. An empty or null selection does nothing.
        /// </summary>
        private void buttonUpdateGeometryByFloors_Click(object sender, EventArgs e)
        {
            List<ElementInfoCS> selectedElements = ElementBrowser.GetSelectedElementInfoCSList();
            if (selectedElements != null && selectedElements.Count > 0)
            {
                AlvoNo.Common.Excecutors.AppDomainBasedStatic.TaskExecutor.ExecuteTaskModalOrModless(() =>
                {
                    menuItemUpdateFloorGeometryByFloor_ClickTask(selectedElements);
                }, "");
            }
        }

        /// <summary>
        /// Rebuilds each selected floor that has a room. It reads the SmartFloorsInsertionData
        /// stored on the floor, keeps the old floor's type, creates one new floor for the room with
        /// the stored parameters, then deletes the old floor. Each item runs in its own
        /// SubTransaction inside the outer transaction, so a failed item rolls back alone and the
        /// others still go through.
        /// </summary>
        private void menuItemUpdateFloorGeometryByFloor_ClickTask(List<ElementInfoCS> selectedElements)
        {
            // Turns the browser updater off for the whole batch. Both the success path and the
            // catch path reach the line that turns it back on.
            this.ElementBrowser.ExecuteUpdater = false;

            List<Tuple<Element, FloorInsertionConfiguration.FloorInsertionError>> notInsertedElements = new List<Tuple<Element, FloorInsertionConfiguration.FloorInsertionError>>();
            // The transaction is named after the button text, which SetTranslations localized.
            this.StartTransactionForModeless(this.buttonUpdateGeometry.Text);
            try
            {
                // One FloorCreationManager serves the whole loop. InsertionFloorType is reassigned
                // for each item, so every new floor keeps the type of the floor it replaces.
                FloorCreationManager clspo = new FloorCreationManager();
                clspo.uiApp = this.ElementBrowser.uiApp;
                int sel_floor_cnt = selectedElements.Count;
                int itr = 1;
                ProgressUtilities.ShowProgress(Localization.GetString("messageInsertingFloors"));
                ProgressUtilities.SetStatus(Localization.GetString("messagePreparingData"));
                ProgressUtilities.AllowProgressChange = false;
                // The counter is set to the selection size, and the comment shows position over
                // total. For example, the second of five floors shows "2/5". Items skipped for
                // lacking a room still advance the counter.
                ProgressUtilities.InitCounter(sel_floor_cnt);
                foreach (ElementInfoCS item in selectedElements)
                {
                    ProgressUtilities.IncrementProgressCounter();
                    ProgressUtilities.SetComment(string.Format("{0}/{1}", itr, sel_floor_cnt));
                    itr++;
                    if (item.Room != null)
                    {
                        SubTransaction subtrans = new SubTransaction(this.ElementBrowser.uiApp.ActiveUIDocument.Document);
                        subtrans.Start();
                        try
                        {
                            SmartFloorsInsertionData info = SmartFloorsInsertionData.GetInfoFromElement(item.Element);
                            // Floors without stored data or with an empty rule list are skipped.
                            // Their sub-transaction was started and is rolled back below without
                            // any change.
                            if (info != null && info.ParameterSet != null && info.ParameterSet.RuleParameters != null && info.ParameterSet.RuleParameters.Count > 0)
                            {
                                Floor oldFloor = item.Element as Floor;
                                if (oldFloor != null)
                                {
                                    clspo.InsertionFloorType = oldFloor.FloorType;

                                    ElementSet createdFloors = new ElementSet();
                                    // CreateFloors may append entries to notInsertedElements
                                    // through ref. The list accumulates across all items and is
                                    // shown in the report at the end.
                                    clspo.CreateFloors(new List<Room>() { item.Room }, info.ParameterSet, ref createdFloors, ref notInsertedElements);
                                    // The old floor is deleted and the item committed only when
                                    // exactly one floor was created. Zero or several new floors
                                    // leave the sub-transaction open, so it is rolled back below
                                    // and the old floor stays.
                                    if (createdFloors != null && createdFloors.Size == 1)
                                    {
                                        DocumentUtils.DeleteElement(oldFloor);
                                        subtrans.Commit();
                                    }
                                }
                            }
                        }
                        catch { }
                        // A committed sub-transaction is no longer Started, so this rolls back
                        // only items that were not committed, including those whose exception was
                        // swallowed above.
                        if (subtrans != null && subtrans.GetStatus() == TransactionStatus.Started)
                        {
                            subtrans.RollBack();
                        }
                    }
                }
                ProgressUtilities.Hide();
                // Committing the outer transaction makes every committed sub-transaction
                // permanent. The catch below instead rolls back the whole batch, including items
                // that had already been committed.
                this.CommitModelessTransaction();
            }
            catch
            {
                this.CommitModelessTransaction(true);
            }
            // Hide runs again after both paths, so the progress window also closes when the catch
            // path skipped the first call.
            ProgressUtilities.Hide();
            // _makeCheck is cleared around DisableButtons and the refresh, so the buttons stay
            // disabled until the user changes the selection again.
            _makeCheck = false;
            DisableButtons();
            ElementBrowser.RefreshDataHEAVY(true);
            _makeCheck = true;
            this.ElementBrowser.ExecuteUpdater = true;
            // The report receives the list collected from CreateFloors on both the commit and the
            // rollback path.
            NotInsertedElementsViewer.ShowNotInsertedElementsReport(this.ElementBrowser.uiApp, notInsertedElements);
        }

        /// <summary>
        /// Loads the rule configuration from its XML file, converts its values against the open
        /// document and fetches the document's floor types by name before starting the task. A null
        /// configuration shows the floor-type message. An empty floor-type dictionary returns
        /// silently, and so does any exception.
        /// </summary>
        private void buttonUpdateByConfigurationByFloors_Click(object sender, EventArgs e)
        {
            try
            {
                List<ElementInfoCS> selectedElements = ElementBrowser.GetSelectedElementInfoCSList();
                if (selectedElements != null && selectedElements.Count > 0)
                {
                    RulesParametrsSerializationInfo ds = (RulesParametrsSerializationInfo)ApplicationData.DeserializeXml(typeof(RulesParametrsSerializationInfo), FloorInsertionConfiguration.FileNameForRules, true);
                    if (ds != null)
                    {
                        FloorInsertionConfiguration.ConvertValuesFromApi(ref ds, this.ElementBrowser.uiApp.ActiveUIDocument.Document);
                        Dictionary<string, FloorType> floorTypesDic = FloorUtils.GetFloorTypesDictionary(this.ElementBrowser.uiApp.ActiveUIDocument.Document);
                        if (floorTypesDic != null && floorTypesDic.Count > 0)
                        {
                            AlvoNo.Common.Excecutors.AppDomainBasedStatic.TaskExecutor.ExecuteTaskModalOrModless(() =>
                            {
                                menuItemUpdateFloorByCurrentConfigurationByFloors_ClickTask(selectedElements, ds, floorTypesDic);
                            }, "");
                        }
                    }
                    else
                    {
                        MessageBox.Show(Localization.GetString("messagePleaseDefineFloorTypeInConfiguration"),
                                     ConfigAppDomain.GetComponentDisplayName(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Replaces each selected floor that has a room with a floor built from the current default
        /// configuration instead of the floor's stored data. The floor type comes from the
        /// configuration's type parameter and is the same for every item. It uses the same per-item
        /// sub-transaction and exactly-one-created rule as the geometry update.
        /// </summary>
        private void menuItemUpdateFloorByCurrentConfigurationByFloors_ClickTask(List<ElementInfoCS> selectedElements,
            RulesParametrsSerializationInfo ds, Dictionary<string, FloorType> floorTypesDic)
        {
            this.ElementBrowser.ExecuteUpdater = false;

            List<Tuple<Element, FloorInsertionConfiguration.FloorInsertionError>> notInsertedElements = new List<Tuple<Element, FloorInsertionConfiguration.FloorInsertionError>>();
            this.StartTransactionForModeless(this.buttonUpdateByConfiguration.Text);
            try
            {
                // GetDefaultConfiguration selects the active configuration from the loaded file.
                // Its ELEM_TYPE_PARAM value is a type name that must match a key in floorTypesDic.
                RuleParameterSet currentRulesParameterSet = AreasInsertConfigurationForm.GetDefaultConfiguration(ds).rulesParameters;
                string selectedFloorTypeName = currentRulesParameterSet.GetValueString(BuiltInParameter.ELEM_TYPE_PARAM);
                ProgressUtilities.ShowProgress(Localization.GetString("messageInsertingFloors"));
                ProgressUtilities.SetStatus(Localization.GetString("messagePreparingData"));
                ProgressUtilities.AllowProgressChange = false;

                FloorCreationManager clspo = new FloorCreationManager();
                clspo.uiApp = this.ElementBrowser.uiApp;
                // An unknown type name cancels the whole batch before any floor is touched.
                if (floorTypesDic.ContainsKey(selectedFloorTypeName))
                {
                    clspo.InsertionFloorType = floorTypesDic[selectedFloorTypeName];
                    int sel_floor_cnt = selectedElements.Count;
                    int itr = 1;
                    ProgressUtilities.InitCounter(sel_floor_cnt);
                    foreach (ElementInfoCS item in selectedElements)
                    {
                        ProgressUtilities.IncrementProgressCounter();
                        ProgressUtilities.SetComment(string.Format("{0}/{1}", itr, sel_floor_cnt));
                        itr++;
                        if (item.Room != null)
                        {
                            SubTransaction subtrans = new SubTransaction(this.ElementBrowser.uiApp.ActiveUIDocument.Document);
                            subtrans.Start();
                            try
                            {
                                // Unlike the geometry update, this does not check for stored
                                // insertion data, so any selected floor with a room is rebuilt.
                                Floor oldFloor = item.Element as Floor;
                                if (oldFloor != null)
                                {
                                    ElementSet createdFloors = new ElementSet();
                                    clspo.CreateFloors(new List<Room>() { item.Room }, currentRulesParameterSet, ref createdFloors, ref notInsertedElements);
                                    if (createdFloors != null && createdFloors.Size == 1)
                                    {
                                        DocumentUtils.DeleteElement(oldFloor);
                                        subtrans.Commit();
                                    }
                                }
                            }
                            catch { }
                            if (subtrans != null && subtrans.GetStatus() == TransactionStatus.Started)
                            {
                                subtrans.RollBack();
                            }
                        }
                    }
                    ProgressUtilities.Hide();
                    this.CommitModelessTransaction();
                }
                else
                {
                    ProgressUtilities.Hide();
                    this.CommitModelessTransaction(true);
                    MessageBox.Show(Localization.GetString("messagePleaseDefineFloorTypeInConfiguration"),
                                 ConfigAppDomain.GetComponentDisplayName(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    // This returns before the refresh block, so _makeCheck is not touched here.
                    // ExecuteUpdater is switched back on, the buttons keep their state, and no
                    // report is shown.
                    this.ElementBrowser.ExecuteUpdater = true;
                    return;
                }
            }
            catch
            {
                // On an exception the whole outer transaction is rolled back, and execution then
                // continues to the shared refresh and report below.
                ProgressUtilities.Hide();
                this.CommitModelessTransaction(true);
            }
            ProgressUtilities.Hide();
            _makeCheck = false;
            DisableButtons();
            // This path refreshes with RefreshAllData, while the other tasks call
            // RefreshDataHEAVY.
            ElementBrowser.RefreshAllData(true);
            _makeCheck = true;
            this.ElementBrowser.ExecuteUpdater = true;
            NotInsertedElementsViewer.ShowNotInsertedElementsReport(this.ElementBrowser.uiApp, notInsertedElements);
        }

        /// <summary>
        /// Room-mode rule: Place Floors starts enabled and the update buttons disabled. The update
        /// buttons need every selected room to have a floor, and Update Geometry also needs every
        /// floor to differ. Place Floors is disabled only when every room already has a floor.
        /// Example: rooms A with a floor and B without: the loop breaks at B, notNullFloorsCount is
        /// 1 of 2, Place Floors stays enabled and both updates stay disabled.
        /// </summary>
        private void dataGridView_SelectionChangedRooms(object sender, EventArgs e)
        {
            try
            {
                if (_makeCheck)
                {
                    EnableButton(false, buttonUpdateGeometry);
                    EnableButton(false, buttonUpdateByConfiguration);
                    EnableButton(true, buttonPlaceFloors);
                    List<ElementInfoCS> allItems = ElementBrowser.GetSelectedElementInfoCSList();
                    if (allItems.Count > 0)
                    {
                        bool hasNullFloor = false;
                        int diffFloorsCount = 0;
                        int notNullFloorsCount = 0;

                        foreach (ElementInfoCS item in allItems)
                        {
                            if (item.Floor == null)
                            {
                                hasNullFloor = true;
                                break;
                            }
                            // This counts only rooms seen before the first room without a floor.
                            // It reaches allItems.Count only when no room lacks a floor, which is
                            // exactly the case where Place Floors must be disabled.
                            notNullFloorsCount++;
                            if (SmartFloorsInsertionData.CheckForDifference(item))
                            {
                                diffFloorsCount++;
                            }
                        }
                        if (!hasNullFloor)
                        {
                            this.EnableButton(true, this.buttonUpdateByConfiguration);

                            // Example: three rooms, all with floors, all differing: both update
                            // buttons are enabled, and the check below disables Place Floors.
                            if (diffFloorsCount == allItems.Count)
                            {
                                this.EnableButton(true, this.buttonUpdateGeometry);
                            }
                        }
                        if (notNullFloorsCount == allItems.Count)
                        {
                            this.EnableButton(false, this.buttonPlaceFloors);
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Same preparation as the configuration click: load the rules file, convert it against the
        /// document and fetch the floor types. Only then is placement handed to the executor. An
        /// empty selection does nothing.
        /// </summary>
        private void buttonPlaceFloorsByRoom_Click(object sender, EventArgs e)
        {
            try
            {
                List<ElementInfoCS> selectedElements = ElementBrowser.GetSelectedElementInfoCSList();
                if (selectedElements != null && selectedElements.Count > 0)
                {
                    RulesParametrsSerializationInfo ds = (RulesParametrsSerializationInfo)ApplicationData.DeserializeXml(typeof(RulesParametrsSerializationInfo), FloorInsertionConfiguration.FileNameForRules, true);
                    if (ds != null)
                    {
                        FloorInsertionConfiguration.ConvertValuesFromApi(ref ds, this.ElementBrowser.uiApp.ActiveUIDocument.Document);
                        Dictionary<string, FloorType> floorTypesDic = FloorUtils.GetFloorTypesDictionary(this.ElementBrowser.uiApp.ActiveUIDocument.Document);
                        if (floorTypesDic != null && floorTypesDic.Count > 0)
                        {
                            AlvoNo.Common.Excecutors.AppDomainBasedStatic.TaskExecutor.ExecuteTaskModalOrModless(() =>
                            {
                                menuItemPlaceFloors_ClickTask(selectedElements, ds, floorTypesDic);
                            }, "");
                        }
                    }
                    else
                    {
                        MessageBox.Show(Localization.GetString("messagePleaseDefineFloorTypeInConfiguration"),
                                     ConfigAppDomain.GetComponentDisplayName(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Places new floors for the selected rooms that have none, all in one CreateFloors call
        /// inside the outer transaction and without sub-transactions. Rooms that already have a
        /// floor are not passed on; they are reported as RoomAlreadyContainsFloor. The type comes
        /// from the current configuration, and an unknown type name cancels the batch.
        /// </summary>
        private void menuItemPlaceFloors_ClickTask(List<ElementInfoCS> selectedElements, RulesParametrsSerializationInfo ds, Dictionary<string, FloorType> floorTypesDic)
        {
            this.ElementBrowser.ExecuteUpdater = false;

            List<Tuple<Element, FloorInsertionConfiguration.FloorInsertionError>> notInsertedElements = new List<Tuple<Element, FloorInsertionConfiguration.FloorInsertionError>>();

            this.StartTransactionForModeless(this.buttonPlaceFloors.Text);
            try
            {
                RuleParameterSet currentRulesParameterSet = AreasInsertConfigurationForm.GetDefaultConfiguration(ds).rulesParameters;
                string selectedFloorTypeName = currentRulesParameterSet.GetValueString(BuiltInParameter.ELEM_TYPE_PARAM);
                if (floorTypesDic.ContainsKey(selectedFloorTypeName))
                {
                    FloorCreationManager clspo = new FloorCreationManager();
                    clspo.uiApp = this.ElementBrowser.uiApp;
                    clspo.InsertionFloorType = floorTypesDic[selectedFloorTypeName];
                    int sel_floor_cnt = selectedElements.Count;
                    List<Room> rooms = new List<Room>();
                    try
                    {
                        // The loop walks backward, so the rooms list ends up in reverse selection
                        // order. Each item goes to exactly one of the two lists.
                        for (int i = selectedElements.Count - 1; i >= 0; i--)
                        {
                            if (selectedElements[i] != null && selectedElements[i].Floor != null)
                            {
                                notInsertedElements.Add(new Tuple<Element, FloorInsertionConfiguration.FloorInsertionError>(selectedElements[i].Element, FloorInsertionConfiguration.FloorInsertionError.RoomAlreadyContainsFloor));
                            }
                            else
                            {
                                rooms.Add(selectedElements[i].Element as Room);
                            }
                        }
                    }
                    catch { }
                    // If every selected room already had a floor, nothing is created. The
                    // transaction is rolled back and only the report is shown, without the refresh
                    // below.
                    if (rooms.Count > 0)
                    {
                        ProgressUtilities.ShowProgress(Localization.GetString("messageInsertingFloors"));
                        ProgressUtilities.SetStatus(Localization.GetString("messagePreparingData"));
                        ElementSet createdFloors = new ElementSet();
                        clspo.CreateFloors(rooms, currentRulesParameterSet, ref createdFloors, ref notInsertedElements);
                        ProgressUtilities.Hide();
                        // The message shows the created count against the whole selection.
                        // Example: five rooms selected, two already with floors, three created
                        // gives the values 3 and 5.
                        MessageBox.Show(string.Format(Localization.GetString("messageInsertedFloors"), createdFloors.Size, sel_floor_cnt),
                                        ConfigAppDomain.GetComponentName(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        // Commit happens only after the message box is closed, so the new floors
                        // become permanent after the user acknowledges the count.
                        this.CommitModelessTransaction();
                    }
                    else
                    {
                        ProgressUtilities.Hide();
                        this.CommitModelessTransaction(true);
                        NotInsertedElementsViewer.ShowNotInsertedElementsReport(this.ElementBrowser.uiApp, notInsertedElements);
                        return;
                    }
                }
                else
                {
                    ProgressUtilities.Hide();
                    this.CommitModelessTransaction(true);
                    MessageBox.Show(Localization.GetString("messagePleaseDefineFloorTypeInConfiguration"),
                                 ConfigAppDomain.GetComponentDisplayName(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    this.ElementBrowser.ExecuteUpdater = true;
                    return;
                }
            }
            catch
            {
                ProgressUtilities.Hide();
                this.CommitModelessTransaction(true);
            }
            ProgressUtilities.Hide();
            _makeCheck = false;
            DisableButtons();
            ElementBrowser.RefreshDataHEAVY(true);
            _makeCheck = true;
            this.ElementBrowser.ExecuteUpdater = true;
            NotInsertedElementsViewer.ShowNotInsertedElementsReport(this.ElementBrowser.uiApp, notInsertedElements);
        }

        /// <summary>
        /// Room-mode geometry update. It captures the selected rows and runs the rebuild through
        /// the executor without reading the rules file.
        /// </summary>
        private void buttonUpdateGeometryByRoom_Click(object sender, EventArgs e)
        {
            List<ElementInfoCS> selectedElements = ElementBrowser.GetSelectedElementInfoCSList();
            if (selectedElements != null && selectedElements.Count > 0)
            {
                AlvoNo.Common.Excecutors.AppDomainBasedStatic.TaskExecutor.ExecuteTaskModalOrModless(() =>
                {
                    menuItemUpdateFloorGeometry_ClickTask(selectedElements);
                }, "");
            }
        }

        /// <summary>
        /// Room-mode mirror of the floor-mode geometry update. It visits rows whose room has a
        /// linked floor, reads the stored insertion data from that floor, keeps the floor's type
        /// and rebuilds it for the room. Each row uses its own sub-transaction and is committed
        /// only when exactly one floor was created.
        /// </summary>
        private void menuItemUpdateFloorGeometry_ClickTask(List<ElementInfoCS> selectedElements)
        {
            this.ElementBrowser.ExecuteUpdater = false;

            List<Tuple<Element, FloorInsertionConfiguration.FloorInsertionError>> notInsertedElements = new List<Tuple<Element, FloorInsertionConfiguration.FloorInsertionError>>();
            this.StartTransactionForModeless(this.buttonUpdateGeometry.Text);
            try
            {
                FloorCreationManager clspo = new FloorCreationManager();
                clspo.uiApp = this.ElementBrowser.uiApp;
                int sel_floor_cnt = selectedElements.Count;
                int itr = 1;
                ProgressUtilities.ShowProgress(Localization.GetString("messageInsertingFloors"));
                ProgressUtilities.SetStatus(Localization.GetString("messagePreparingData"));
                ProgressUtilities.AllowProgressChange = false;
                ProgressUtilities.InitCounter(sel_floor_cnt);
                foreach (ElementInfoCS item in selectedElements)
                {
                    ProgressUtilities.IncrementProgressCounter();
                    ProgressUtilities.SetComment(string.Format("{0}/{1}", itr, sel_floor_cnt));
                    itr++;
                    // Rooms without a floor are skipped but still advance the progress counter.
                    if (item.Floor != null)
                    {
                        SubTransaction subtrans = new SubTransaction(this.ElementBrowser.uiApp.ActiveUIDocument.Document);
                        subtrans.Start();
                        try
                        {
                            SmartFloorsInsertionData info = SmartFloorsInsertionData.GetInfoFromElement(item.Floor);
                            if (info != null && info.ParameterSet != null && info.ParameterSet.RuleParameters != null && info.ParameterSet.RuleParameters.Count > 0)
                            {
                                Floor oldFloor = item.Floor as Floor;
                                if (oldFloor != null)
                                {
                                    clspo.InsertionFloorType = oldFloor.FloorType;

                                    ElementSet createdFloors = new ElementSet();
                                    // Here the room is the row's own element and the floor to
                                    // replace is item.Floor, the reverse of the floor-mode task.
                                    clspo.CreateFloors(new List<Room>() { item.Element as Room }, info.ParameterSet, ref createdFloors, ref notInsertedElements);
                                    if (createdFloors != null && createdFloors.Size == 1)
                                    {
                                        DocumentUtils.DeleteElement(oldFloor);
                                        subtrans.Commit();
                                    }
                                }
                            }
                        }
                        catch { }
                        // Rolls back any row that was not committed, so that row's old floor and
                        // room stay as they were.
                        if (subtrans != null && subtrans.GetStatus() == TransactionStatus.Started)
                        {
                            subtrans.RollBack();
                        }
                    }
                }
                ProgressUtilities.Hide();
                this.CommitModelessTransaction();
            }
            catch
            {
                // On failure the whole batch is rolled back. Unlike the configuration tasks, Hide
                // is not called here, and the call after the catch closes the progress window
                // instead.
                this.CommitModelessTransaction(true);
            }
            ProgressUtilities.Hide();
            _makeCheck = false;
            DisableButtons();
            ElementBrowser.RefreshDataHEAVY(true);
            _makeCheck = true;
            this.ElementBrowser.ExecuteUpdater = true;
            NotInsertedElementsViewer.ShowNotInsertedElementsReport(this.ElementBrowser.uiApp, notInsertedElements);
        }

        /// <summary>
        /// Room-mode configuration update. Its preparation matches the other configuration clicks,
        /// and a missing rules file shows the floor-type message.
        /// </summary>
        private void buttonUpdateByConfigurationByRoom_Click(object sender, EventArgs e)
        {
            try
            {
                List<ElementInfoCS> selectedElements = ElementBrowser.GetSelectedElementInfoCSList();
                if (selectedElements != null && selectedElements.Count > 0)
                {
                    RulesParametrsSerializationInfo ds = (RulesParametrsSerializationInfo)ApplicationData.DeserializeXml(typeof(RulesParametrsSerializationInfo), FloorInsertionConfiguration.FileNameForRules, true);
                    if (ds != null)
                    {
                        FloorInsertionConfiguration.ConvertValuesFromApi(ref ds, this.ElementBrowser.uiApp.ActiveUIDocument.Document);
                        Dictionary<string, FloorType> floorTypesDic = FloorUtils.GetFloorTypesDictionary(this.ElementBrowser.uiApp.ActiveUIDocument.Document);
                        if (floorTypesDic != null && floorTypesDic.Count > 0)
                        {
                            AlvoNo.Common.Excecutors.AppDomainBasedStatic.TaskExecutor.ExecuteTaskModalOrModless(() =>
                            {
                                menuItemUpdateFloorByCurrentConfiguration_ClickTask(selectedElements, ds, floorTypesDic);
                            }, "");
                        }
                    }
                    else
                    {
                        MessageBox.Show(Localization.GetString("messagePleaseDefineFloorTypeInConfiguration"),
                                     ConfigAppDomain.GetComponentDisplayName(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Rebuilds the linked floor of each selected room with the current default configuration
        /// and one shared floor type. The old floor is deleted only after exactly one replacement
        /// was created in that row's sub-transaction. An unknown type name rolls back, shows a
        /// message and returns before the refresh.
        /// </summary>
        private void menuItemUpdateFloorByCurrentConfiguration_ClickTask(List<ElementInfoCS> selectedElements,
             RulesParametrsSerializationInfo ds, Dictionary<string, FloorType> floorTypesDic)
        {
            this.ElementBrowser.ExecuteUpdater = false;

            List<Tuple<Element, FloorInsertionConfiguration.FloorInsertionError>> notInsertedElements = new List<Tuple<Element, FloorInsertionConfiguration.FloorInsertionError>>();
            this.StartTransactionForModeless(this.buttonUpdateByConfiguration.Text);
            try
            {
                RuleParameterSet currentRulesParameterSet = AreasInsertConfigurationForm.GetDefaultConfiguration(ds).rulesParameters;
                string selectedFloorTypeName = currentRulesParameterSet.GetValueString(BuiltInParameter.ELEM_TYPE_PARAM);
                ProgressUtilities.ShowProgress(Localization.GetString("messageInsertingFloors"));
                ProgressUtilities.SetStatus(Localization.GetString("messagePreparingData"));
                ProgressUtilities.AllowProgressChange = false;

                FloorCreationManager clspo = new FloorCreationManager();
                clspo.uiApp = this.ElementBrowser.uiApp;
                if (floorTypesDic.ContainsKey(selectedFloorTypeName))
                {
                    clspo.InsertionFloorType = floorTypesDic[selectedFloorTypeName];
                    int sel_floor_cnt = selectedElements.Count;
                    int itr = 1;
                    ProgressUtilities.InitCounter(sel_floor_cnt);
                    foreach (ElementInfoCS item in selectedElements)
                    {
                        ProgressUtilities.IncrementProgressCounter();
                        ProgressUtilities.SetComment(string.Format("{0}/{1}", itr, sel_floor_cnt));
                        itr++;
                        if (item.Floor != null)
                        {
                            SubTransaction subtrans = new SubTransaction(this.ElementBrowser.uiApp.ActiveUIDocument.Document);
                            subtrans.Start();
                            try
                            {
                                // item.Floor is already typed as Floor, so no cast is needed. The
                                // null check repeats the one on the enclosing if.
                                Floor oldFloor = item.Floor;
                                if (oldFloor != null)
                                {
                                    ElementSet createdFloors = new ElementSet();
                                    clspo.CreateFloors(new List<Room>() { item.Element as Room }, currentRulesParameterSet, ref createdFloors, ref notInsertedElements);
                                    if (createdFloors != null && createdFloors.Size == 1)
                                    {
                                        DocumentUtils.DeleteElement(oldFloor);
                                        subtrans.Commit();
                                    }
                                }
                            }
                            catch { }
                            if (subtrans != null && subtrans.GetStatus() == TransactionStatus.Started)
                            {
                                subtrans.RollBack();
                            }
                        }
                    }
                    ProgressUtilities.Hide();
                    this.CommitModelessTransaction();
                }
                else
                {
                    // Stops before any item is processed. ExecuteUpdater is restored here because
                    // this early return skips the shared ending below.
                    ProgressUtilities.Hide();
                    this.CommitModelessTransaction(true);
                    MessageBox.Show(Localization.GetString("messagePleaseDefineFloorTypeInConfiguration"),
                                 ConfigAppDomain.GetComponentDisplayName(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    this.ElementBrowser.ExecuteUpdater = true;
                    return;
                }
            }
            catch
            {
                ProgressUtilities.Hide();
                this.CommitModelessTransaction(true);
            }
            // Shared ending for both the commit and the exception path: close progress, disable
            // the buttons with checks paused, refresh, resume the updater and show the report.
            ProgressUtilities.Hide();
            _makeCheck = false;
            DisableButtons();
            ElementBrowser.RefreshDataHEAVY(true);
            _makeCheck = true;
            this.ElementBrowser.ExecuteUpdater = true;
            NotInsertedElementsViewer.ShowNotInsertedElementsReport(this.ElementBrowser.uiApp, notInsertedElements);
        }

        /// <summary>
        /// Texts come from Localization, and Place Floors is made visible only in room mode, which
        /// DisableButtons later relies on. These texts also name the transactions started by the
        /// tasks.
        /// </summary>
        private void SetTranslations()
        {
            if (this._byRooms)
            {
                this.buttonPlaceFloors.Visible = true;
                this.buttonPlaceFloors.Text = Localization.GetString("commandPlaceFloor");
            }
            this.buttonUpdateGeometry.Text = Localization.GetString("menuItemUpdateFloorGeometry");
            this.buttonUpdateByConfiguration.Text = Localization.GetString("menuItemUpdateFloorByCurrentConfiguration");
            this.groupBoxLegend.Text = Localization.GetString("groupBoxLegend", "Legend");
        }

        /// <summary>
        /// Starts the outer Revit transaction that each task's SubTransactions need, since a
        /// sub-transaction can only run inside an open transaction. Any failure is swallowed,
        /// leaving _transaction unstarted, and the later per-item starts then fail inside their own
        /// try blocks.
        /// </summary>
        public void StartTransactionForModeless(string transactionName)
        {
            if (isModlessForm)
            {
                try
                {
                    _transaction = new Transaction(this.ElementBrowser.uiApp.ActiveUIDocument.Document, transactionName);
                    _transaction.Start();
                }
                catch { }
            }
        }

        /// <summary>
        /// Commits by default and rolls back when rollBack is true. Any exception is swallowed, so
        /// a failed commit does not reach the calling task.
        /// </summary>
        public void CommitModelessTransaction(bool rollBack = false)
        {
            if (isModlessForm)
            {
                try
                {
                    if (!rollBack)
                    {
                        _transaction.Commit();
                    }
                    else
                    {
                        _transaction.RollBack();
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Place Floors is touched only when it is visible, which is room mode after
        /// SetTranslations. Because EnableButton swaps the background, the buttons show the gray
        /// disabled look after a task.
        /// </summary>
        private void DisableButtons()
        {
            try
            {
                if (this.buttonPlaceFloors.Visible)
                {
                    EnableButton(false, this.buttonPlaceFloors);
                }
                EnableButton(false, this.buttonUpdateGeometry);
                EnableButton(false, this.buttonUpdateByConfiguration);
            }
            catch { }
        }

        /// <summary>
        /// Dispose all used resources.
        /// Set <see cref="components"/> to Dispose
        /// </summary>
        /// <param name="disposing">
        /// <c>true</c> if managed resources should be disposed; otherwise, <c>false</c>.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container when disposing managed resources, then lets the base
            // UserControl dispose its child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
