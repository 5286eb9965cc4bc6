/*
 * Shows the user the elements that did not receive a floor, with a reason for each, and lets them
 * select and zoom to an element in Revit. ShowNotInsertedElementsReport asks first, and on Yes it
 * creates an instance. ShowFormWithProblematicElements then turns the element/error pairs into a
 * four-column DataTable, and ShowForm builds the FormShowData window and subscribes to the Idling
 * event instead of showing the window directly. The Idling handler shows the window modeless once,
 * and after the window has been closed it drops the form and unsubscribes. CanShowForm and
 * _formProblematicElements are the shared state that tells the handler which of these two stages
 * it is in.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Windows.Forms;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using AlvoNo.Revit.Extentions.Common.Forms;
using AlvoNo.Revit.Extentions.Utilities;
using AlvoNo.Utilities.Extensions;
using AlvoNo.ElementUtils;
using Ac.Mui;
using static AlvoNo.Revit.SmartFloors.FloorCreationManager.FloorInsertionConfiguration;
using AlvoNo.Utilities.AppDomainUtils;

namespace AlvoNo.Revit.SmartFloors.FloorCreationManager
{
    /// <summary>
    /// After ShowNotInsertedElementsReport returns, the instance is referenced through its Idling
    /// subscription until the handler removes itself.
    /// </summary>
    class NotInsertedElementsViewer
    {
        private bool CanShowForm = false;// tato vlastnost je definována výhradně proto, aby jsme se zabránilo dvojímu zobrazení modálního okna.
        /// <summary>
        /// revitApp and uiApp are set to the same UIApplication. revitApp is used for the Idling
        /// subscription and uiApp for document access.
        /// </summary>
        private Autodesk.Revit.UI.UIApplication revitApp;
        /// <summary>
        /// Set by ShowForm and cleared by the Idling handler once the window has been closed. The
        /// selection methods check it for null.
        /// </summary>
        private FormShowData _formProblematicElements = null;
        private Autodesk.Revit.UI.UIApplication uiApp;
        internal NotInsertedElementsViewer(UIApplication uiApp)
        {
            this.uiApp = uiApp;
            this.revitApp = uiApp;
        }


        /// <summary>
        /// vytvorí nový formulář a zobrazí v něm problematické místnosti na kterých byly stropy vložené s chybou, udávající důvod proč stropy nebyly vloženy.
        /// </summary>
        /// <param name="notInsertedFloorsReasons"></param>
        internal void ShowFormWithProblematicElements(List<Tuple<Element, FloorInsertionError>> notInsertedFloorsReasons)
        {
            // Column order matters: cells are filled by index 0 to 3, and the grid handlers read
            // the last column by the name "Element".
            DataTable dt = new DataTable();
            dt.Columns.Add(LabelUtils.GetLabelFor(BuiltInParameter.SYMBOL_FAMILY_NAME_PARAM), typeof(string));
            dt.Columns.Add(LabelUtils.GetLabelFor(BuiltInParameter.ID_PARAM), typeof(int));
            dt.Columns.Add(Localization.GetString("columnNameReason"), typeof(string));
            dt.Columns.Add("Element", typeof(Element));


            // A failure while building a row drops that element from the list without stopping the
            // others.
            foreach (Tuple<Element, FloorInsertionError> notFloorData in notInsertedFloorsReasons)
            {
                try
                {
                    DataRow dr = dt.NewRow();
                    // When no family and type name comes back, a label is built from the category
                    // and element name. "Rooms" and "Office" give "Rooms:Office", one missing part
                    // leaves only the other, and two missing parts give an empty string.
                    string strFamilyTypeName = ElementInfoUtils.GetFamilyAndTypeName(notFloorData.Item1, false);
                    //začátek asi prvek nemá familie a type takže použiju kategorii a name prvku
                    if (String.IsNullOrWhiteSpace(strFamilyTypeName))
                    {
                        string strCategory = string.Empty;
                        if (notFloorData.Item1.Category != null && !string.IsNullOrWhiteSpace(notFloorData.Item1.Category.Name))
                        {
                            strCategory = notFloorData.Item1.Category.Name;
                        }
                        string strName = string.Empty;
                        if (!string.IsNullOrWhiteSpace(notFloorData.Item1.Name))
                        {
                            strName = notFloorData.Item1.Name;
                        }

                        if (!string.IsNullOrWhiteSpace(strCategory) && !String.IsNullOrWhiteSpace(strName))
                        {
                            strFamilyTypeName = strCategory + ":" + strName;                        
                        }
                        else
                        {
                            strFamilyTypeName = strCategory + strName;
                        }
                    }
                    //end
                    dr[0] = strFamilyTypeName;
                    dr[1] = notFloorData.Item1.Id.IntOrLong();
                    // Four error kinds have localized text, and any other FloorInsertionError
                    // value leaves the reason cell empty.
                    if (notFloorData.Item2 == FloorInsertionError.FloorProfileNotClosed)
                    {
                        dr[2] = Localization.GetString("messageFloorProfileNotClosed");
                    }
                    else if (notFloorData.Item2 == FloorInsertionError.RoomWithSeparationLine)
                    {
                        dr[2] = Localization.GetString("messageRoomWithSeparationLine");
                    }
                    else if (notFloorData.Item2 == FloorInsertionError.LevelNotFound)
                    {
                        dr[2] = Localization.GetString("messageLevelNotFound");
                    }
                    else if (notFloorData.Item2 == FloorInsertionError.RoomAlreadyContainsFloor)
                    {
                        dr[2] = Localization.GetString("messageRoomAlreadyContainsFloor");
                    }
                    // The element itself is kept in the last column so the selection handlers can
                    // read it back from the grid row.
                    dr[3] = notFloorData.Item1;
                    dt.Rows.Add(dr);
                }
                catch
                {
                }
            }
            // The table is passed on even when every row failed, in which case the window opens
            // with an empty list.
            ShowForm(dt);
        }
        /// <summary>
        /// pomocí funkce vytvoří nový formulář a předá mu datatabulku kterou má zobrazit spolu s dalšími paramterama které definují chování datagridu.
        /// </summary>
        /// <param name="dt"></param>
        private void ShowForm(DataTable dt)
        {
            // The bool and int arrays give one entry per table column in order: true for the first
            // three columns and false for Element, with widths 200, 75, 200 and 10.
            _formProblematicElements = new FormShowData(dt.DefaultView, Localization.GetString("FormProblematicRooms"),
                        DataGridViewSelectionMode.FullRowSelect,
                        new bool[] { true, true, true, false }, new int[] { 200, 75, 200, 10 });
            _formProblematicElements.Width = 395;
            _formProblematicElements.dataGrid.MultiSelect = false;
            _formProblematicElements.buttonCancel.Text = Localization.GetString("buttonClose");
            // The OK button is removed, and a show-element button is put in the panel's column 0,
            // row 0. Cancel, relabelled as close, stays in place.
            _formProblematicElements.TableLayoutPanelOkCancel.Controls.Remove(_formProblematicElements.buttonOK);
            //metoda AddResultButtonIntoButtonLayout(DataGridView oDataGridView) není použitelná, protože předpokládá, že DataTable obsahuje sloupec v DefaultView.Table.Columns.Contains("Family and Type") 
            System.Windows.Forms.Button OkShowElementButton = new System.Windows.Forms.Button();
            OkShowElementButton.AutoSize = true;
            OkShowElementButton.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            OkShowElementButton.Location = new System.Drawing.Point(3, 3);
            OkShowElementButton.MinimumSize = new System.Drawing.Size(80, 23);
            OkShowElementButton.Name = "buttonShowElement";
            OkShowElementButton.Size = new System.Drawing.Size(80, 23);
            OkShowElementButton.TabIndex = 1;
            OkShowElementButton.Text = Localization.GetString("buttonShowElement");
            OkShowElementButton.UseVisualStyleBackColor = true;
            // Both this button and a double-click on a cell run SelectAndShowProblematicElement.
            OkShowElementButton.Click += new EventHandler(this.buttonShowElement_Click);
            _formProblematicElements.TableLayoutPanelOkCancel.Controls.Add(OkShowElementButton, 0, 0);
            _formProblematicElements.dataGrid.CellDoubleClick += new DataGridViewCellEventHandler(dataGrid_CellDoubleClick);
            // The window is not shown here. Showing is left to the Idling handler, and setting
            // CanShowForm just after this lets that handler show the window exactly once.
            revitApp.Idling += new EventHandler<Autodesk.Revit.UI.Events.IdlingEventArgs>(revitApp_Idling);
            CanShowForm = true;
        }

        void dataGrid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            SelectAndShowProblematicElement();
        }

        private void buttonShowElement_Click(object sender, EventArgs e)
        {
            SelectAndShowProblematicElement();
        }

        private void SelectAndShowProblematicElement()
        {
            // MultiSelect is off and whole rows are selected, so at most one row is handled. With
            // no selected row, nothing happens and the Revit selection is kept.
            if (_formProblematicElements != null && _formProblematicElements.dataGrid != null && _formProblematicElements.dataGrid.SelectedRows != null &&
                _formProblematicElements.dataGrid.SelectedRows.Count > 0)
            {
                // The current Revit selection is cleared first and then replaced with the chosen
                // element, and ShowElements moves the view to it. Errors from selecting or showing
                // are swallowed.
                SelectionUtils.ClearSelection(uiApp.ActiveUIDocument);
                try
                {
                    List<ElementId> ElementsToShow = new List<ElementId>();
                    List<Element> ElementsToSelect = new List<Element>();
                    foreach (DataGridViewRow row in _formProblematicElements.dataGrid.SelectedRows)
                    {
                        // Rows whose Element cell holds no Element are skipped; if none remain,
                        // the selection simply ends up cleared.
                        if (row.Cells["Element"].Value is Element)
                        {
                            Element el = (Element)row.Cells["Element"].Value;
                            ElementsToShow.Add(el.Id);
                            ElementsToSelect.Add(el);
                        }
                    }
                    SelectionUtils.SelectElementsInDocument(uiApp.ActiveUIDocument, ElementsToSelect);
                    uiApp.ActiveUIDocument.ShowElements(ElementsToShow);
                }
                catch { }
            }
        }

        /// <summary>
        /// Runs on every Revit idle cycle while subscribed and acts in two stages.
        /// </summary>
        void revitApp_Idling(object sender, Autodesk.Revit.UI.Events.IdlingEventArgs e)
        {
            if (_formProblematicElements != null)
            {
                // A form that is currently visible is left alone on each cycle.
                if (!_formProblematicElements.Visible)
                {
                    if (CanShowForm)
                    {
                        // First stage: the flag is cleared before Show, so a later cycle that
                        // finds the form hidden again takes the cleanup branch instead of showing
                        // it a second time.
                        CanShowForm = false;
                        _formProblematicElements.Show(new FormWrapper());//New FormWrapper aby bylo možné ovlivnit zda je form typu topMost a je možn mezi formy vkládat nouvý formulář a tím zalistit zaformu mínki
                    }
                    else
                    {
                        // Second stage: once the shown form is hidden again, the reference is
                        // dropped and the handler unsubscribes. Removing a newly built delegate
                        // works because delegates to the same method on the same instance compare
                        // equal.
                        _formProblematicElements = null;
                        revitApp.Idling -= new EventHandler<Autodesk.Revit.UI.Events.IdlingEventArgs>(revitApp_Idling);
                    }
                }
            }
        }
        private void dataGrid_SelectionChanged(object sender, EventArgs e)
        {
            // Repeats the selection and zoom sequence of SelectAndShowProblematicElement for
            // whichever grid raised the event, without checking the form field.
            DataGridView grid = sender as DataGridView;
            if (grid != null && grid.SelectedRows != null && grid.SelectedRows.Count > 0)
            {
                SelectionUtils.ClearSelection(uiApp.ActiveUIDocument);
                try
                {
                    List<ElementId> ElementsToShow = new List<ElementId>();
                    List<Element> ElementsToSelect = new List<Element>();
                    foreach (DataGridViewRow row in grid.SelectedRows)
                    {
                        if (row.Cells["Element"].Value is Element)
                        {
                            Element el = (Element)row.Cells["Element"].Value;
                            ElementsToShow.Add(el.Id);
                            ElementsToSelect.Add(el);
                        }
                    }
                    SelectionUtils.SelectElementsInDocument(uiApp.ActiveUIDocument, ElementsToSelect);
                    uiApp.ActiveUIDocument.ShowElements(ElementsToShow);
                }
                catch { }
            }
        }

        /// <summary>
        /// metoda vytvoří okno a provede zobrazení problematických místností, takže v modulu SmartFloors lze zavolat pouze metodu tímto statickým způsobem, aniž by bylo předtím instancováno
        /// </summary>
        /// <param name="uiApp"></param>
        /// <param name="notInsertedFloorsReasons"></param>
        internal static void ShowNotInsertedElementsReport(UIApplication uiApp, List<Tuple<Element, FloorInsertionError>> notInsertedFloorsReasons)
        {
            // A null or empty list shows nothing and creates no instance.
            if (notInsertedFloorsReasons != null && notInsertedFloorsReasons.Count > 0)//problem - pokud se nezobrazí problematické místnosti, nelze vytvářet nové stropy, řešení - je nutné mít k dispozici moudlálně zobrazitelný výpis problematických místností
            {
                // Answering No ends the call without a window. Yes creates a new viewer for this
                // report, so each such call opens its own window.
                if (System.Windows.Forms.MessageBox.Show(Localization.GetString("messageProblematicElementsFound"), AlvoNo.Utilities.AppDomainUtils.ConfigAppDomain.GetComponentDisplayName(),
                    System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Information) == DialogResult.Yes)
                {
                    NotInsertedElementsViewer instance = new NotInsertedElementsViewer(uiApp);
                    instance.ShowFormWithProblematicElements(notInsertedFloorsReasons);
                }
            }
        }
    }
}
