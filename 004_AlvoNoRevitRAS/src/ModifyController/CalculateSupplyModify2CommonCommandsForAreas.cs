/*
 * Adds airflow calculation commands to the element browser grid's context menu and writes the
 * results into Revit room or space parameters. A constructor flag picks one of two menu sets:
 * three supply commands (by area, air changes, people) or five exhaust commands (by area, air
 * changes, people, fixture count, per-space value). InitalizeMenuCommands inserts only the chosen
 * set. Each time the menu opens, cmGrid_Opening loads the parameter name mapping once and enables
 * only the command whose source parameter matches the single selected column. Each click handler
 * walks the distinct writable rows behind the selected cells, multiplies a mapped rate by a
 * built-in quantity, writes the result into the built-in supply or exhaust airflow parameter, and
 * refreshes the browser.
 */
using Ac.Mui;
using Autodesk.Revit.DB;
using AlvoNo.ElementExtentions;
using AlvoNo.ElementUtils;
using AlvoNo.Revit.Extentions.Common.Controls.Modify2.Controllers;
using AlvoNo.Revit.RAS.GlobalParameters;
using AlvoNo.Revit.RAS.Forms;
using AlvoNo.Revit.UnitUtilities;
using AlvoNo.Utilities;
using AppDomainUtils = AlvoNo.Utilities.AppDomainUtils;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace AlvoNo.Revit.RAS.ModifyController
{
    public class CalculateSupplyModify2CommonCommandsForAreas : Modify2CommonCommandsCntroller
    {
        /// <summary>
        /// Supply menu items. They stay null unless InitalizeMenuCommands ran with the supply flag
        /// set; cmGrid_Opening checks for null before touching them.
        /// </summary>
        private ToolStripMenuItem menuItemCalculateSpecifiedSupplyAirflowByArea;
        private ToolStripMenuItem menuItemCalculateSpecifiedSupplyAirflowByChanges;
        private ToolStripMenuItem menuItemCalculateSpecifiedSupplyAirflowByPerson;

        /// <summary>
        /// Exhaust menu items. They are created only when the supply flag is false, so in a supply
        /// controller they stay null and the exhaust branch of cmGrid_Opening skips them.
        /// </summary>
        private ToolStripMenuItem menuItemCalculateSpecifiedExhaustAirflowByArea;
        private ToolStripMenuItem menuItemCalculateSpecifiedExhaustAirflowByChangesPerHour;
        private ToolStripMenuItem menuItemCalculateSpecifiedExhaustAirflowByPerson;
        private ToolStripMenuItem menuItemCalculateSpecifiedExhaustAirflowByFixtureUnit;
        private ToolStripMenuItem menuItemCalculateSpecifiedExhaustAirflowBySpace;
        /// <summary>
        /// Maps logical parameter names to the names used in the model. It stays null until the
        /// first menu opening fills it. Every click handler passes it to the
        /// RoomSpaceGlobalParameters name lookups and to GetParameterByMappingData, so those
        /// handlers use whatever the last opening loaded.
        /// </summary>
        public ParametersMappingData parameterMappingData = null;

        /// <summary>
        /// Chooses the menu set for the lifetime of the instance. True selects supply and false
        /// selects exhaust. It is private and only the constructor sets it, so it is fixed before
        /// InitalizeMenuCommands reads it.
        /// </summary>
        private bool supplyAirflowForm = true;

        /// <summary>
        /// The parameterless constructor keeps the field default of true, so it builds the supply
        /// variant.
        /// </summary>
        public CalculateSupplyModify2CommonCommandsForAreas()
        {
        }

        /// <summary>
        /// Pass false to get the five exhaust commands in place of the three supply commands.
        /// </summary>
        public CalculateSupplyModify2CommonCommandsForAreas(bool supplyAirflow)
        {
            supplyAirflowForm = supplyAirflow;
        }

        /// <summary>
        /// Runs before the grid context menu is shown. It loads the mapping if needed, lets the
        /// base class prepare its items, hides three of the base items, and then enables at most
        /// one of this class's items based on the selected column.
        /// </summary>
        public override void cmGrid_Opening(object sender, EventArgs e)
        {
            // The mapping is loaded only once. Later openings reuse it even if the document's unit
            // system has changed since then.
            if (parameterMappingData == null)
            {
                // Imperial is the fallback when there is no UI application or when reading the
                // active document throws. The empty catch swallows that failure and keeps this
                // default.
                DisplayUnit displayUnit = DisplayUnit.IMPERIAL;
                try
                {
                    if (_elementBrowser.uiApp != null && _elementBrowser.uiApp.ActiveUIDocument.Document != null)
                    {
                        displayUnit = _elementBrowser.uiApp.ActiveUIDocument.Document.DisplayUnitSystem;
                    }
                }
                catch { }

                // The mapping is chosen by display unit system, so a metric document and an
                // imperial document can resolve different parameter names.
                parameterMappingData = GlobalParameters.GlobalParameters.GetParameterMappingData(displayUnit);
            }

            base.cmGrid_Opening(sender, e);

            base.cmGrid_Opening(sender, e);
            // These base menu items are hidden for this grid on every opening.
            menuItemShowRoomData.Visible = false;
            menuItemCalculateElevations.Visible = false;
            menuItemCalculateCoordinates.Visible = false;
            bool flag = false;
            var columnName = String.Empty;
            try
            {
                // Distinct owning columns of every selected cell. When the selected cells span two
                // columns, Count() is 2 and no column name is taken.
                IEnumerable<DataGridViewColumn> columns = _elementBrowser.BidBrowser.dataGridView.SelectedCells
                    .Cast<DataGridViewCell>().Select(cell => cell.OwningColumn).Distinct();

                if (columns != null)
                {
                    flag = true;
                    // Only a selection confined to exactly one column yields a name. Any other
                    // count, or an exception while reading the selection, leaves columnName empty.
                    if (columns.Count() != 1) flag = false;
                    if (flag == true)
                    {
                        columnName = columns.First().Name;
                    }
                }
            } catch
            {
                flag = false;
            }

            // Follows the same flag that decided which items InitalizeMenuCommands created, so the
            // branch never touches the set that was not built.
            if (supplyAirflowForm == true)
            {
                // All three items are disabled first. At most one is enabled again, when the
                // selected column's name matches the mapped name for its source parameter.
                if (menuItemCalculateSpecifiedSupplyAirflowByArea != null && menuItemCalculateSpecifiedSupplyAirflowByChanges != null && menuItemCalculateSpecifiedSupplyAirflowByPerson != null)
                {
                    menuItemCalculateSpecifiedSupplyAirflowByArea.Enabled = false;
                    menuItemCalculateSpecifiedSupplyAirflowByChanges.Enabled = false;
                    menuItemCalculateSpecifiedSupplyAirflowByPerson.Enabled = false;

                    // The comparison lowercases both sides, so the column name and the mapped
                    // parameter name need only match letter for letter, ignoring case. For
                    // example, a column named "Supply Air Per Area" would match a mapped name
                    // "supply air per area".
                    if (columnName.ToLower().Equals(RoomSpaceGlobalParameters.SupplyAirPerArea_ParameterName(parameterMappingData).ToLower()))
                    {
                        menuItemCalculateSpecifiedSupplyAirflowByArea.Enabled = true;
                    }
                    if (columnName.ToLower().Equals(RoomSpaceGlobalParameters.SupplyAirChangesPerHour_ParameterName(parameterMappingData).ToLower()))
                    {
                        menuItemCalculateSpecifiedSupplyAirflowByChanges.Enabled = true;
                    }
                    if (columnName.ToLower().Equals(RoomSpaceGlobalParameters.SupplyAirPerPerson_ParameterName(parameterMappingData).ToLower()))
                    {
                        menuItemCalculateSpecifiedSupplyAirflowByPerson.Enabled = true;
                    }
                }
            } else
            {
                // The exhaust set follows the same rule: disable all five, then enable the single
                // item whose source parameter is the selected column.
                if (menuItemCalculateSpecifiedExhaustAirflowByArea != null && menuItemCalculateSpecifiedExhaustAirflowByChangesPerHour != null && menuItemCalculateSpecifiedExhaustAirflowByPerson != null && menuItemCalculateSpecifiedExhaustAirflowByFixtureUnit != null && menuItemCalculateSpecifiedExhaustAirflowBySpace != null)
                {
                    menuItemCalculateSpecifiedExhaustAirflowByArea.Enabled = false;
                    menuItemCalculateSpecifiedExhaustAirflowByChangesPerHour.Enabled = false;
                    menuItemCalculateSpecifiedExhaustAirflowByPerson.Enabled = false;
                    menuItemCalculateSpecifiedExhaustAirflowByFixtureUnit.Enabled = false;
                    menuItemCalculateSpecifiedExhaustAirflowBySpace.Enabled = false;

                    if (columnName.ToLower().Equals(RoomSpaceGlobalParameters.ExhaustAirPerArea_ParameterName(parameterMappingData).ToLower()))
                    {
                        menuItemCalculateSpecifiedExhaustAirflowByArea.Enabled = true;
                    }
                    if (columnName.ToLower().Equals(RoomSpaceGlobalParameters.ExhaustAirChangesPerHour_ParameterName(parameterMappingData).ToLower()))
                    {
                        menuItemCalculateSpecifiedExhaustAirflowByChangesPerHour.Enabled = true;
                    }
                    if (columnName.ToLower().Equals(RoomSpaceGlobalParameters.ExhaustAirPerPerson_ParameterName(parameterMappingData).ToLower()))
                    {
                        menuItemCalculateSpecifiedExhaustAirflowByPerson.Enabled = true;
                    }
                    if (columnName.ToLower().Equals(RoomSpaceGlobalParameters.ExhaustAirPerFixtureUnit_ParameterName(parameterMappingData).ToLower()))
                    {
                        menuItemCalculateSpecifiedExhaustAirflowByFixtureUnit.Enabled = true;
                    }
                    if (columnName.ToLower().Equals(RoomSpaceGlobalParameters.ExhaustAirPerSpace_ParameterName(parameterMappingData).ToLower()))
                    {
                        menuItemCalculateSpecifiedExhaustAirflowBySpace.Enabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// The base items are built first, because the first separator's position in the base menu
        /// is used as the anchor for the new items.
        /// </summary>
        public override void InitalizeMenuCommands()
        {
            base.InitalizeMenuCommands();
            // Each insertion below counts back from this index. The supply set needs it to be at
            // least 3 and the exhaust set at least 4. Otherwise Insert receives a negative index
            // and throws ArgumentOutOfRangeException.
            int firstSeparatorIndex = GuiControlUtils.GetFirstMenuSeparatorIndex(GridContextMenu.Items);
            // Only one of the two sets is ever built for an instance, so the menu items of the
            // other set stay null.
            if (supplyAirflowForm == true)
            {
                CreateContextMenuForSupplyAirflow(firstSeparatorIndex);
            }
            else
            {
                CreateContextMenuForExhaustAirflow(firstSeparatorIndex);
            }
        }

        /// <summary>
        /// Builds the three supply items and inserts them before the first separator. Each insert
        /// shifts the separator down by one, so the three items end up next to each other and in
        /// order.
        /// </summary>
        private void CreateContextMenuForSupplyAirflow(int firstSeparatorIndex)
        {
            this.menuItemCalculateSpecifiedSupplyAirflowByArea = new ToolStripMenuItem();
            this.menuItemCalculateSpecifiedSupplyAirflowByArea.Name = "menuItemCalculateSpecifiedSupplyAirflowByArea";
            this.menuItemCalculateSpecifiedSupplyAirflowByArea.Size = new System.Drawing.Size(203, 22);
            this.menuItemCalculateSpecifiedSupplyAirflowByArea.Text = Localization.GetString("menuItemCalculateSpecifiedSupplyAirflowByArea");
            this.menuItemCalculateSpecifiedSupplyAirflowByArea.Click += new EventHandler(this.menuItemCalculateSpecifiedSupplyAirflowByArea_Click);
            // With the separator at index 5, items go in at 2, 3 and 4. The result is old0, old1,
            // Area, Changes, Person, old2, old3, old4, separator. The new items therefore sit
            // ahead of the last three items that came before the separator.
            this.GridContextMenu.Items.Insert(firstSeparatorIndex - 3, this.menuItemCalculateSpecifiedSupplyAirflowByArea);

            this.menuItemCalculateSpecifiedSupplyAirflowByChanges = new ToolStripMenuItem();
            this.menuItemCalculateSpecifiedSupplyAirflowByChanges.Name = "menuItemCalculateSpecifiedSupplyAirflowByChanges";
            this.menuItemCalculateSpecifiedSupplyAirflowByChanges.Size = new System.Drawing.Size(203, 22);
            this.menuItemCalculateSpecifiedSupplyAirflowByChanges.Text = Localization.GetString("menuItemCalculateSpecifiedSupplyAirflowByChanges");
            this.menuItemCalculateSpecifiedSupplyAirflowByChanges.Click += new EventHandler(this.menuItemCalculateSpecifiedSupplyAirflowByChanges_Click);
            this.GridContextMenu.Items.Insert(firstSeparatorIndex - 2, this.menuItemCalculateSpecifiedSupplyAirflowByChanges);

            this.menuItemCalculateSpecifiedSupplyAirflowByPerson = new ToolStripMenuItem();
            this.menuItemCalculateSpecifiedSupplyAirflowByPerson.Name = "menuItemCalculateSpecifiedSupplyAirflowByPerson";
            this.menuItemCalculateSpecifiedSupplyAirflowByPerson.Size = new System.Drawing.Size(203, 22);
            this.menuItemCalculateSpecifiedSupplyAirflowByPerson.Text = Localization.GetString("menuItemCalculateSpecifiedSupplyAirflowByPerson");
            this.menuItemCalculateSpecifiedSupplyAirflowByPerson.Click += new EventHandler(this.menuItemCalculateSpecifiedSupplyAirflowByPerson_Click);
            // After the two earlier inserts the separator has moved to index 7, so index 4 puts
            // this item directly after the Changes item.
            this.GridContextMenu.Items.Insert(firstSeparatorIndex - 1, this.menuItemCalculateSpecifiedSupplyAirflowByPerson);
        }

        /// <summary>
        /// Builds the five exhaust items with the same counting-back scheme, starting four places
        /// before the separator.
        /// </summary>
        private void CreateContextMenuForExhaustAirflow(int firstSeparatorIndex)
        {
            this.menuItemCalculateSpecifiedExhaustAirflowByArea = new ToolStripMenuItem();
            this.menuItemCalculateSpecifiedExhaustAirflowByArea.Name = "menuItemCalculateSpecifiedExhaustAirflowByArea";
            this.menuItemCalculateSpecifiedExhaustAirflowByArea.Size = new System.Drawing.Size(203, 22);
            this.menuItemCalculateSpecifiedExhaustAirflowByArea.Text = Localization.GetString("menuItemCalculateSpecifiedExhaustAirflowByArea");
            this.menuItemCalculateSpecifiedExhaustAirflowByArea.Click += new EventHandler(this.menuItemCalculateSpecifiedExhaustAirflowByArea_Click);
            // With the separator at index 5, the first four items go in at 1, 2, 3 and 4, and the
            // last one goes in at 5. The result is old0, Area, Changes, Person, FixtureUnit,
            // Space, old1 through old4, then the separator.
            this.GridContextMenu.Items.Insert(firstSeparatorIndex - 4, this.menuItemCalculateSpecifiedExhaustAirflowByArea);

            this.menuItemCalculateSpecifiedExhaustAirflowByChangesPerHour = new ToolStripMenuItem();
            this.menuItemCalculateSpecifiedExhaustAirflowByChangesPerHour.Name = "menuItemCalculateSpecifiedExhaustAirflowByChangesPerHour";
            this.menuItemCalculateSpecifiedExhaustAirflowByChangesPerHour.Size = new System.Drawing.Size(203, 22);
            this.menuItemCalculateSpecifiedExhaustAirflowByChangesPerHour.Text = Localization.GetString("menuItemCalculateSpecifiedExhaustAirflowByChangesPerHour");
            this.menuItemCalculateSpecifiedExhaustAirflowByChangesPerHour.Click += new EventHandler(this.menuItemCalculateSpecifiedExhaustAirflowByChangesPerHour_Click);
            this.GridContextMenu.Items.Insert(firstSeparatorIndex - 3, this.menuItemCalculateSpecifiedExhaustAirflowByChangesPerHour);

            this.menuItemCalculateSpecifiedExhaustAirflowByPerson = new ToolStripMenuItem();
            this.menuItemCalculateSpecifiedExhaustAirflowByPerson.Name = "menuItemCalculateSpecifiedExhaustAirflowByPerson";
            this.menuItemCalculateSpecifiedExhaustAirflowByPerson.Size = new System.Drawing.Size(203, 22);
            this.menuItemCalculateSpecifiedExhaustAirflowByPerson.Text = Localization.GetString("menuItemCalculateSpecifiedExhaustAirflowByPerson");
            this.menuItemCalculateSpecifiedExhaustAirflowByPerson.Click += new EventHandler(this.menuItemCalculateSpecifiedExhaustAirflowByPerson_Click);
            this.GridContextMenu.Items.Insert(firstSeparatorIndex - 2, this.menuItemCalculateSpecifiedExhaustAirflowByPerson);

            this.menuItemCalculateSpecifiedExhaustAirflowByFixtureUnit = new ToolStripMenuItem();
            this.menuItemCalculateSpecifiedExhaustAirflowByFixtureUnit.Name = "menuItemCalculateSpecifiedExhaustAirflowByFixtureUnit";
            this.menuItemCalculateSpecifiedExhaustAirflowByFixtureUnit.Size = new System.Drawing.Size(203, 22);
            this.menuItemCalculateSpecifiedExhaustAirflowByFixtureUnit.Text = Localization.GetString("menuItemCalculateSpecifiedExhaustAirflowByFixtureUnit");
            this.menuItemCalculateSpecifiedExhaustAirflowByFixtureUnit.Click += new EventHandler(this.menuItemCalculateSpecifiedExhaustAirflowByFixtureUnit_Click);
            this.GridContextMenu.Items.Insert(firstSeparatorIndex - 1, this.menuItemCalculateSpecifiedExhaustAirflowByFixtureUnit);

            this.menuItemCalculateSpecifiedExhaustAirflowBySpace = new ToolStripMenuItem();
            this.menuItemCalculateSpecifiedExhaustAirflowBySpace.Name = "menuItemCalculateSpecifiedExhaustAirflowBySpace";
            this.menuItemCalculateSpecifiedExhaustAirflowBySpace.Size = new System.Drawing.Size(203, 22);
            this.menuItemCalculateSpecifiedExhaustAirflowBySpace.Text = Localization.GetString("menuItemCalculateSpecifiedExhaustAirflowBySpace");
            this.menuItemCalculateSpecifiedExhaustAirflowBySpace.Click += new EventHandler(this.menuItemCalculateSpecifiedExhaustAirflowBySpace_Click);
            // This uses the unadjusted index. The four earlier inserts have shifted the menu, so
            // this position falls immediately after the FixtureUnit item and the five items stay
            // together.
            this.GridContextMenu.Items.Insert(firstSeparatorIndex, this.menuItemCalculateSpecifiedExhaustAirflowBySpace);
        }

        /// <summary>
        /// Copies the mapped per-space exhaust value straight into the exhaust airflow parameter.
        /// Both values are read and written in API units, with no unit conversion applied.
        /// </summary>
        private void menuItemCalculateSpecifiedExhaustAirflowBySpace_Click(object sender, EventArgs e)
        {
            try
            {
                // Each row is counted once even when several of its cells are selected.
                List<DataGridViewRow> selectedRowList = _elementBrowser.bidBrowser.dataGridView.SelectedCells
                    .Cast<DataGridViewCell>().Select(cell => cell.OwningRow).Distinct().ToList();

                if (selectedRowList != null)
                {
                    // Read-only rows are skipped. Only the remaining rows are written.
                    List<DataGridViewRow> selectedWritableRows = selectedRowList.Where(r => !r.ReadOnly).ToList();
                    if (selectedWritableRows != null)
                    {
                        bool showMessage = true;

                        foreach (DataGridViewRow dataGridViewRow in selectedWritableRows)
                        {
                            // Each row's bound data holds an ElementInfoCS under the
                            // "AGAElementHid" key, and that object gives the Revit element. If the
                            // cast or lookup throws, the outer catch ends the whole command
                            // silently and skips the refresh.
                            Element element = ((ElementInfoCS)_elementBrowser.GetBoundRow(dataGridViewRow)["AGAElementHid"]).Element;
                            if (element != null)
                            {
                                // The source parameter is found through the mapped name. The
                                // target is the built-in exhaust airflow parameter.
                                Parameter parameterSource = ParametersMappingData.GetParameterByMappingData(element, parameterMappingData, RoomSpaceGlobalParameters.ExhaustAirPerSpace_ParameterName(parameterMappingData));
                                Parameter parameterTarger = ParameterUtilsAc.GetParameter(element, BuiltInParameter.RBS_EXHAUST_AIRFLOW_PARAM);

                                if (parameterSource != null && parameterTarger != null)
                                {
                                    // A raw value copy. For example, a source of 0.5 in API units
                                    // writes 0.5 to the target.
                                    double value = (double)parameterSource.AsDouble();
                                    parameterTarger.Set(value);
                                }
                                else
                                {
                                    // Only the first row with a missing parameter produces a
                                    // message, so a click shows at most one box. Later rows with
                                    // the same problem are skipped without any notice.
                                    if (showMessage)
                                    {
                                        string missingParameter = string.Empty;
                                        // The list gives fixed English labels for whichever of the
                                        // two parameters was not found, and this list is inserted
                                        // into the localized message text.
                                        if (parameterSource == null) { missingParameter += "- Exhaust Air per Space\n"; }
                                        if (parameterTarger == null) { missingParameter += "- Specified Exhaust Airflow"; }

                                        MessageBox.Show(
                                        String.Format(Localization.GetString("messageFollowingParametersAreMissing"), missingParameter),
                                        AppDomainUtils.ConfigAppDomain.GetComponentName(), MessageBoxButtons.OK, MessageBoxIcon.Information);

                                        showMessage = false;
                                    }
                                }
                            }
                        }
                        // The refresh runs once, after all rows are processed. It is inside the
                        // try block, so an exception in any row also skips the refresh.
                        _elementBrowser.RefreshAllData(false);
                    }
                }
            }
            catch { }
        }


        /// <summary>
        /// Sets exhaust airflow to the per-fixture rate times the count of plumbing fixtures found
        /// by the bounding box and space number match.
        /// </summary>
        private void menuItemCalculateSpecifiedExhaustAirflowByFixtureUnit_Click(object sender, EventArgs e)
        {
            try
            {
                // This handler wraps each row in its own try block. A failure in one row skips
                // only that row, and the loop and the final refresh still run.
                List<DataGridViewRow> selectedRowList = _elementBrowser.bidBrowser.dataGridView.SelectedCells
                    .Cast<DataGridViewCell>().Select(cell => cell.OwningRow).Distinct().ToList();

                if (selectedRowList != null)
                {
                    List<DataGridViewRow> selectedWritableRows = selectedRowList.Where(r => !r.ReadOnly).ToList();
                    if (selectedWritableRows != null)
                    {
                        foreach (DataGridViewRow dataGridViewRow in selectedWritableRows)
                        {
                            Element element = ((ElementInfoCS)_elementBrowser.GetBoundRow(dataGridViewRow)["AGAElementHid"]).Element;
                            if (element != null)
                            {
                                try
                                {
                                    Parameter parameterSource = ParametersMappingData.GetParameterByMappingData(element, parameterMappingData, RoomSpaceGlobalParameters.ExhaustAirPerFixtureUnit_ParameterName(parameterMappingData));
                                    Parameter parameterTarget = ParameterUtilsAc.GetParameter(element, BuiltInParameter.RBS_EXHAUST_AIRFLOW_PARAM);
                                    // The space number is read because it is the value compared
                                    // against each fixture's space number below.
                                    Parameter parameterSpaceName = ParameterUtilsAc.GetParameter(element, BuiltInParameter.ROOM_NUMBER);

                                    if (parameterSource != null && parameterTarget != null)
                                    {
                                        // This adds the room-number check to the earlier test. If
                                        // the element has no number parameter, the row is left
                                        // untouched.
                                        if ((object)parameterSpaceName != null && (object)parameterSource != null && (object)parameterTarget != null)
                                        {
                                            //room filter by number
                                            BoundingBoxXYZ bb = element.get_BoundingBox(null);
                                            // If there is no bounding box, no fixtures can be
                                            // searched for, so nothing is written for that row.
                                            if ((object)bb != null)
                                            {
                                                string spaceRoom = string.Empty;
                                                // A number that cannot be read stays empty. The
                                                // comparison still runs, using that empty value.
                                                try { spaceRoom = parameterSpaceName.AsString(); } catch { }

                                                // The collector first keeps elements whose bounding
                                                // boxes intersect the room's bounding box, then
                                                // narrows the result to plumbing-fixture family
                                                // instances. A fixture that only overlaps the box is
                                                // still only a candidate until its space number
                                                // matches.
                                                BoundingBoxIntersectsFilter filter = new BoundingBoxIntersectsFilter(new Outline(bb.Min, bb.Max));
                                                IList<Element> elemnets = new FilteredElementCollector(_elementBrowser.uiApp.ActiveUIDocument.Document)
                                                                          .WherePasses(filter)
                                                                          .OfClass(typeof(FamilyInstance)).OfCategory(BuiltInCategory.OST_PlumbingFixtures).ToElements();
                                                // This counts fixtures, not fixture-unit weights.
                                                // Each matching instance adds exactly 1.
                                                int fixtureUnits = 0;
                                                if (elemnets != null)
                                                {
                                                    foreach (FamilyInstance ee in elemnets)
                                                    {
                                                        try
                                                        {
                                                            ElementInfoCS eC = new ElementInfoCS(ee, true);
                                                            // The match ignores case. If an instance's
                                                            // SpaceNumber throws or is null, the inner catch
                                                            // skips just that fixture.
                                                            if (eC.SpaceNumber.ToLower().Equals(spaceRoom.ToLower()))
                                                            {
                                                                fixtureUnits += 1;
                                                            }
                                                        }
                                                        catch { }
                                                    }
                                                }

                                                // The rate is converted with the L/s helper before
                                                // multiplying. For example, 2 L/s per fixture with 3
                                                // matching fixtures gives 6 L/s, which is converted
                                                // back to API units. With no matching fixtures, 0 is
                                                // written.
                                                double parameterValue = ((double)parameterSource.AsDouble()).DUT_LITERS_PER_SECOND_FromApi();
                                                double calculateValue = parameterValue * fixtureUnits;
                                                parameterTarget.Set(((double)calculateValue).DUT_LITERS_PER_SECOND_ToApi());
                                            }
                                        }
                                    }
                                }
                                catch { }
                            }
                        }
                        _elementBrowser.RefreshAllData(false);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Sets exhaust airflow to the room occupancy times the mapped exhaust rate per person.
        /// </summary>
        private void menuItemCalculateSpecifiedExhaustAirflowByPerson_Click(object sender, EventArgs e)
        {
            try
            {
                List<DataGridViewRow> selectedRowList = _elementBrowser.bidBrowser.dataGridView.SelectedCells
                    .Cast<DataGridViewCell>().Select(cell => cell.OwningRow).Distinct().ToList();

                if (selectedRowList != null)
                {
                    List<DataGridViewRow> selectedWritableRows = selectedRowList.Where(r => !r.ReadOnly).ToList();
                    if (selectedWritableRows != null)
                    {
                        foreach (DataGridViewRow dataGridViewRow in selectedWritableRows)
                        {
                            Element element = ((ElementInfoCS)_elementBrowser.GetBoundRow(dataGridViewRow)["AGAElementHid"]).Element;
                            if (element != null)
                            {
                                // All three parameters must be present. If any one is missing,
                                // that row is skipped with no message.
                                Parameter parameterPeople = ParameterUtilsAc.GetParameter(element, BuiltInParameter.ROOM_OCCUPANCY);
                                Parameter parameterSource = ParametersMappingData.GetParameterByMappingData(element, parameterMappingData, RoomSpaceGlobalParameters.ExhaustAirPerPerson_ParameterName(parameterMappingData));
                                Parameter parameterTarget = ParameterUtilsAc.GetParameter(element, BuiltInParameter.RBS_EXHAUST_AIRFLOW_PARAM);

                                if (parameterPeople != null && parameterSource != null && parameterTarget != null)
                                {
                                    // The occupancy is used exactly as AsDouble returns it, with
                                    // no unit conversion.
                                    double numberPeople = (double)parameterPeople.AsDouble();

                                    double value = (double)parameterSource.AsDouble();
                                    value = value.DUT_LITERS_PER_SECOND_FromApi();

                                    // For example, 12 people at 2.5 L/s per person gives 30 L/s,
                                    // which is then converted back to API units for Set.
                                    double calculatedExhaustAir = numberPeople * value;

                                    parameterTarget.Set(((double)calculatedExhaustAir).DUT_LITERS_PER_SECOND_ToApi());
                                }
                            }
                        }
                        _elementBrowser.RefreshAllData(false);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Sets exhaust airflow from the room volume and the mapped exhaust air changes per hour.
        /// </summary>
        private void menuItemCalculateSpecifiedExhaustAirflowByChangesPerHour_Click(object sender, EventArgs e)
        {
            try
            {
                List<DataGridViewRow> selectedRowList = _elementBrowser.bidBrowser.dataGridView.SelectedCells
                    .Cast<DataGridViewCell>().Select(cell => cell.OwningRow).Distinct().ToList();

                if (selectedRowList != null)
                {
                    List<DataGridViewRow> selectedWritableRows = selectedRowList.Where(r => !r.ReadOnly).ToList();
                    if (selectedWritableRows != null)
                    {
                        foreach (DataGridViewRow dataGridViewRow in selectedWritableRows)
                        {
                            Element element = ((ElementInfoCS)_elementBrowser.GetBoundRow(dataGridViewRow)["AGAElementHid"]).Element;
                            if (element != null)
                            {
                                // A row lacking any of volume, rate or target is skipped silently.
                                Parameter parameterVolume = ParameterUtilsAc.GetParameter(element, BuiltInParameter.ROOM_VOLUME);
                                Parameter parameterSource = ParametersMappingData.GetParameterByMappingData(element, parameterMappingData, RoomSpaceGlobalParameters.ExhaustAirChangesPerHour_ParameterName(parameterMappingData));
                                Parameter parameterTarget = ParameterUtilsAc.GetParameter(element, BuiltInParameter.RBS_EXHAUST_AIRFLOW_PARAM);

                                if (parameterVolume != null && parameterSource != null && parameterTarget != null)
                                {
                                    // Volume is converted to cubic metres. Times the changes per
                                    // hour (a plain number) it gives m³/h, converted to L/s
                                    // (x 1000 / 3600): 45 m³ at 2 changes gives 25 L/s.
                                    double volume = ((double)parameterVolume.AsDouble()).DUT_CUBIC_METERS_FromApi();
                                    double value = (double)parameterSource.AsDouble();
                                    // The 1000 / 3600 factor turns cubic metres per hour into
                                    // litres per second. This relies on the volume already being
                                    // in cubic metres.
                                    double calculatedExhaustAir = volume * value * 1000 / 3600;

                                    parameterTarget.Set(((double)calculatedExhaustAir).DUT_LITERS_PER_SECOND_ToApi());
                                }
                            }
                        }
                        _elementBrowser.RefreshAllData(false);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Sets exhaust airflow to the room area times the mapped exhaust rate per unit area.
        /// </summary>
        private void menuItemCalculateSpecifiedExhaustAirflowByArea_Click(object sender, EventArgs e)
        {
            try
            {
                List<DataGridViewRow> selectedRowList = _elementBrowser.bidBrowser.dataGridView.SelectedCells
                    .Cast<DataGridViewCell>().Select(cell => cell.OwningRow).Distinct().ToList();

                if (selectedRowList != null)
                {
                    List<DataGridViewRow> selectedWritableRows = selectedRowList.Where(r => !r.ReadOnly).ToList();
                    if (selectedWritableRows != null)
                    {
                        foreach (DataGridViewRow dataGridViewRow in selectedWritableRows)
                        {
                            Element element = ((ElementInfoCS)_elementBrowser.GetBoundRow(dataGridViewRow)["AGAElementHid"]).Element;
                            if (element != null)
                            {
                                Parameter parameterArea = ParameterUtilsAc.GetParameter(element, BuiltInParameter.ROOM_AREA);
                                Parameter parameterSource = ParametersMappingData.GetParameterByMappingData(element, parameterMappingData, RoomSpaceGlobalParameters.ExhaustAirPerArea_ParameterName(parameterMappingData));
                                Parameter parameterTarget = ParameterUtilsAc.GetParameter(element, BuiltInParameter.RBS_EXHAUST_AIRFLOW_PARAM);

                                if (parameterArea != null && parameterSource != null && parameterTarget != null)
                                {
                                    // Area is converted to square metres and the rate to L/s per
                                    // square metre, so their product is in L/s.
                                    double area = ((double)parameterArea.AsDouble()).DUT_SQUARE_METERS_FromApi();
                                    double value = (double)parameterSource.AsDouble();
                                    value = value.DUT_LITERS_PER_SECOND_SQUARE_METER_FromApi();

                                    // For example, 40 m² at 1.5 L/s·m² gives 60 L/s. That value is
                                    // converted back to API units before it is written.
                                    double calculatedExhaustAir = area * value;

                                    parameterTarget.Set(((double)calculatedExhaustAir).DUT_LITERS_PER_SECOND_ToApi());
                                }
                            }
                        }
                        _elementBrowser.RefreshAllData(false);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Mirrors the exhaust per-person command, but reads the mapped supply rate and writes the
        /// design supply airflow parameter.
        /// </summary>
        private void menuItemCalculateSpecifiedSupplyAirflowByPerson_Click(object sender, EventArgs e)
        {
            try
            {
                List<DataGridViewRow> selectedRowList = _elementBrowser.bidBrowser.dataGridView.SelectedCells
                    .Cast<DataGridViewCell>().Select(cell => cell.OwningRow).Distinct().ToList();

                if (selectedRowList != null)
                {
                    List<DataGridViewRow> selectedWritableRows = selectedRowList.Where(r => !r.ReadOnly).ToList();
                    if (selectedWritableRows != null)
                    {
                        foreach (DataGridViewRow dataGridViewRow in selectedWritableRows)
                        {
                            Element element = ((ElementInfoCS)_elementBrowser.GetBoundRow(dataGridViewRow)["AGAElementHid"]).Element;
                            if (element != null)
                            {
                                Parameter parameterPeople = ParameterUtilsAc.GetParameter(element, BuiltInParameter.ROOM_OCCUPANCY);
                                Parameter parameterSource = ParametersMappingData.GetParameterByMappingData(element, parameterMappingData, RoomSpaceGlobalParameters.SupplyAirPerPerson_ParameterName(parameterMappingData));
                                Parameter parameterTarget = ParameterUtilsAc.GetParameter(element, BuiltInParameter.RBS_ROOM_DESIGN_SUPPLY_AIRFLOW_PARAM);

                                // If occupancy, rate or target is missing, the row is skipped with
                                // no message.
                                if (parameterPeople != null && parameterSource != null && parameterTarget != null)
                                {
                                    double numberPeople = (double)parameterPeople.AsDouble();

                                    double value = (double)parameterSource.AsDouble();
                                    value = value.DUT_LITERS_PER_SECOND_FromApi();
                                    
                                    // For example, 8 people at 10 L/s each gives 80 L/s for the
                                    // design supply airflow.
                                    double calculatedExhaustAir = numberPeople * value;

                                    parameterTarget.Set(((double)calculatedExhaustAir).DUT_LITERS_PER_SECOND_ToApi());
                                }
                            }
                        }
                        _elementBrowser.RefreshAllData(false);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Sets design supply airflow from the room volume and the mapped supply air changes per
        /// hour.
        /// </summary>
        private void menuItemCalculateSpecifiedSupplyAirflowByChanges_Click(object sender, EventArgs e)
        {
            try
            {
                List<DataGridViewRow> selectedRowList = _elementBrowser.bidBrowser.dataGridView.SelectedCells
                    .Cast<DataGridViewCell>().Select(cell => cell.OwningRow).Distinct().ToList();

                if (selectedRowList != null)
                {
                    List<DataGridViewRow> selectedWritableRows = selectedRowList.Where(r => !r.ReadOnly).ToList();
                    if (selectedWritableRows != null)
                    {
                        foreach (DataGridViewRow dataGridViewRow in selectedWritableRows)
                        {
                            Element element = ((ElementInfoCS)_elementBrowser.GetBoundRow(dataGridViewRow)["AGAElementHid"]).Element;
                            if (element != null)
                            {

                                // The volume, rate and target must all be present for the row to
                                // be written.
                                Parameter parameterVolume = ParameterUtilsAc.GetParameter(element, BuiltInParameter.ROOM_VOLUME);
                                Parameter parameterSource = ParametersMappingData.GetParameterByMappingData(element, parameterMappingData, RoomSpaceGlobalParameters.SupplyAirChangesPerHour_ParameterName(parameterMappingData));
                                Parameter parameterTarget = ParameterUtilsAc.GetParameter(element, BuiltInParameter.RBS_ROOM_DESIGN_SUPPLY_AIRFLOW_PARAM);

                                if (parameterVolume != null && parameterSource != null && parameterTarget != null)
                                {
                                    // Only the target differs from the exhaust changes-per-hour
                                    // command. The same volume, plain-number and m³/h to L/s
                                    // handling applies.
                                    double volume = ((double)parameterVolume.AsDouble()).DUT_CUBIC_METERS_FromApi();
                                    double value = (double)parameterSource.AsDouble();
                                    double calculatedSupplyAir = volume * value * 1000 / 3600;

                                    parameterTarget.Set(((double)calculatedSupplyAir).DUT_LITERS_PER_SECOND_ToApi());
                                }
                            }
                        }
                        _elementBrowser.RefreshAllData(false);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Mirrors the exhaust per-area command, but uses the mapped supply rate and writes the
        /// design supply airflow parameter.
        /// </summary>
        private void menuItemCalculateSpecifiedSupplyAirflowByArea_Click(object sender, EventArgs e)
        {
            try
            {
                List<DataGridViewRow> selectedRowList = _elementBrowser.bidBrowser.dataGridView.SelectedCells
                    .Cast<DataGridViewCell>().Select(cell => cell.OwningRow).Distinct().ToList();

                if (selectedRowList != null)
                {
                    List<DataGridViewRow> selectedWritableRows = selectedRowList.Where(r => !r.ReadOnly).ToList();
                    if (selectedWritableRows != null)
                    {
                        foreach (DataGridViewRow dataGridViewRow in selectedWritableRows)
                        {
                            Element element = ((ElementInfoCS)_elementBrowser.GetBoundRow(dataGridViewRow)["AGAElementHid"]).Element;
                            if (element != null)
                            {
                                Parameter parameterArea = ParameterUtilsAc.GetParameter(element, BuiltInParameter.ROOM_AREA);
                                Parameter parameterSource = ParametersMappingData.GetParameterByMappingData(element, parameterMappingData, RoomSpaceGlobalParameters.SupplyAirPerArea_ParameterName(parameterMappingData));
                                Parameter parameterTarget = ParameterUtilsAc.GetParameter(element, BuiltInParameter.RBS_ROOM_DESIGN_SUPPLY_AIRFLOW_PARAM);

                                if (parameterArea != null && parameterSource != null && parameterTarget != null)
                                {
                                    // The same unit handling applies: area in square metres times
                                    // the rate in L/s per square metre.
                                    double area = ((double)parameterArea.AsDouble()).DUT_SQUARE_METERS_FromApi();
                                    double value = (double)parameterSource.AsDouble();
                                    value = value.DUT_LITERS_PER_SECOND_SQUARE_METER_FromApi();

                                    // For example, 25 m² at 2 L/s·m² gives 50 L/s, which is
                                    // converted back to API units for Set.
                                    double calculatedSupplyAir = area * value;

                                    parameterTarget.Set(((double)calculatedSupplyAir).DUT_LITERS_PER_SECOND_ToApi());
                                }
                            }
                        }
                        _elementBrowser.RefreshAllData(false);
                    }
                }
            }
            catch { }
        }
    }
}
