using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using AlvoNo.Revit.Extentions.Common.Controls.DataReader.DataReaderForRooms;
using AlvoNo.Revit.Extentions.Utilities;
using Autodesk.Revit.DB;
using Form = System.Windows.Forms.Form;
using Autodesk.Revit.UI;

namespace AlvoNo.Revit.Extentions.Common.Controls.DataReader;

/// <summary>
/// A dialog creating shared parameters from a type table's columns: OK gives the elements of the
/// table's category (named in its file name, e.g. OST_Rooms) the columns' parameters they lack.
/// </summary>
public class GeneralParameterCreatorForm : Form
{
    private readonly UIApplication _uiApp;
    private readonly DataReaderControl dataReader = new DataReaderControl() { Name = "dataReader", Dock = DockStyle.Fill };

    public string SharedParametersGroupName;

    /// <summary>
    /// Hides the table's own editing buttons.
    /// </summary>
    public bool DisableButtons;

    public bool InsertOnlyYellowFieldsToConfigure
    {
        get => dataReader.InsertOnlyYellowFieldsToConfigure;
        set => dataReader.InsertOnlyYellowFieldsToConfigure = value;
    }

    /// <summary>
    /// The table is the initial file, or the first table of the library folder; the two flags are
    /// the template-library options of the data reader.
    /// </summary>
    public GeneralParameterCreatorForm(UIApplication uiApp, string title, string libraryLocation, string initialFile, bool openTemplateLibrary, bool insertOnlyYellowFields)
    {
        _uiApp = uiApp;
        Text = title;
        Size = new System.Drawing.Size(900, 500);
        StartPosition = FormStartPosition.CenterScreen;
        dataReader.UiApp = uiApp;
        dataReader.LibraryDirectory = libraryLocation;
        dataReader.InitialDirectoryPath = libraryLocation;
        dataReader.InitialFilePath = !string.IsNullOrEmpty(initialFile) ? initialFile
            : System.IO.Directory.Exists(libraryLocation) ? System.IO.Directory.GetFiles(libraryLocation, "*.txt").OrderBy(f => f).FirstOrDefault() : null;
        dataReader.OnOpenOpenTemplateLibrary = openTemplateLibrary;
        dataReader.InsertOnlyYellowFieldsToConfigure = insertOnlyYellowFields;
        Button buttonOk = new Button() { Name = "buttonOk", Text = "OK" };
        buttonOk.Click += buttonOk_Click;
        Button buttonCancel = new Button() { Name = "buttonCancel", Text = "Cancel", DialogResult = DialogResult.Cancel };
        dataReader.bidBrowser.tableLayoutPanel4.Controls.Add(buttonOk, 4, 0);
        dataReader.bidBrowser.tableLayoutPanel4.Controls.Add(buttonCancel, 5, 0);
        Controls.Add(dataReader);
        AcceptButton = buttonOk;
        CancelButton = buttonCancel;
    }

    /// <summary>
    /// The variant that updates elements: OK writes the values of the table's selected row into
    /// the elements' parameters of the same names. The last flag is the data reader's copy-row
    /// option.
    /// </summary>
    public GeneralParameterCreatorForm(UIApplication uiApp, string title, List<Element> elements, string libraryLocation, string initialFile, bool openTemplateLibrary, bool insertOnlyYellowFields, bool showCopyRow)
        : this(uiApp, title, libraryLocation, initialFile, openTemplateLibrary, insertOnlyYellowFields)
    {
        _elements = elements;
        dataReader.bidBrowser.hideCopyRow = !showCopyRow;
    }

    private readonly List<Element> _elements;

    private void buttonOk_Click(object sender, EventArgs e)
    {
        if (_elements != null)
        {
            DataRowView row = dataReader.bidBrowser.dataGridView.SelectedRows.Cast<DataGridViewRow>().Select(r => r.DataBoundItem as DataRowView).FirstOrDefault(r => r != null);
            if (row == null)
            {
                return;
            }
            foreach (Element element in _elements)
            {
                foreach (DataColumn column in row.Row.Table.Columns)
                {
                    Parameter parameter = element.LookupParameter(column.ColumnName);
                    object value = row[column.ColumnName];
                    if (parameter == null || parameter.IsReadOnly || value is DBNull)
                    {
                        continue;
                    }
                    if (parameter.StorageType == StorageType.String)
                    {
                        parameter.Set(Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture));
                    }
                    else if (parameter.StorageType == StorageType.Double && value is double number)
                    {
                        parameter.Set(number);
                    }
                }
            }
            DialogResult = DialogResult.OK;
            Close();
            return;
        }
        string file = dataReader._openFiles.FirstOrDefault() ?? "";
        BuiltInCategory category = Enum.GetValues(typeof(BuiltInCategory)).Cast<BuiltInCategory>()
            .FirstOrDefault(c => c != BuiltInCategory.INVALID && System.IO.Path.GetFileName(file).Contains(c.ToString()));
        if (category != BuiltInCategory.INVALID && category != 0)
        {
            Dictionary<string, SharedParameters.Definition> definitions = dataReader.DataReaderParameterInfo.ToDictionary(
                p => p.Key, p => new SharedParameters.Definition(p.Key, p.Value.parameterType, new CategorySet(), GroupTypeId.IdentityData, true));
            DataReaderSharedParametersManager.CreateSharedParametersFromColumns(_uiApp.ActiveUIDocument.Document, category, "", SharedParametersGroupName, definitions, true);
        }
        DialogResult = DialogResult.OK;
        Close();
    }
}
