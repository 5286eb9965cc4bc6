using System;
using System.Data;
using System.Globalization;
using System.Windows.Forms;
using AlvoNo.Revit.Extentions.Common.Controls.DataReader.DataReaderForRooms;
using Autodesk.Revit.DB;
using Form = System.Windows.Forms.Form;
using Autodesk.Revit.UI;

namespace AlvoNo.Revit.Extentions.Common.Controls.DataReader;

/// <summary>
/// A dialog showing a table file through a DataReaderControl. OK loads the table into the model:
/// each row whose Guid column names an element (its unique id) gives that element's parameters of
/// the other columns' names the row's values.
/// </summary>
public class DataReaderForm : Form
{
    private readonly UIApplication _uiApp;
    protected DataReaderControl dataReader = new DataReaderControl() { Name = "dataReader", Dock = DockStyle.Fill };

    public DataReaderForm(UIApplication uiApp, string title)
    {
        _uiApp = uiApp;
        Text = title;
        Size = new System.Drawing.Size(900, 500);
        StartPosition = FormStartPosition.CenterScreen;
        dataReader.UiApp = uiApp;
        Button buttonOk = new Button() { Name = "buttonOk", Text = "OK" };
        buttonOk.Click += buttonOk_Click;
        Button buttonCancel = new Button() { Name = "buttonCancel", Text = "Cancel", DialogResult = DialogResult.Cancel };
        dataReader.bidBrowser.tableLayoutPanel4.Controls.Add(buttonOk, 4, 0);
        dataReader.bidBrowser.tableLayoutPanel4.Controls.Add(buttonCancel, 5, 0);
        Controls.Add(dataReader);
        AcceptButton = buttonOk;
        CancelButton = buttonCancel;
    }

    private void buttonOk_Click(object sender, EventArgs e)
    {
        DataTable table = dataReader.dataTable;
        if (table.Columns.Contains(DataReaderGlobalParameters.columnName_Guid))
        {
            foreach (DataRow row in table.Rows)
            {
                Element element = _uiApp.ActiveUIDocument.Document.GetElement(Convert.ToString(row[DataReaderGlobalParameters.columnName_Guid]));
                if (element == null)
                {
                    continue;
                }
                foreach (DataColumn column in table.Columns)
                {
                    Parameter parameter = element.LookupParameter(column.ColumnName);
                    if (column.ColumnName == DataReaderGlobalParameters.columnName_Guid || parameter == null || parameter.IsReadOnly || row[column] is DBNull)
                    {
                        continue;
                    }
                    if (parameter.StorageType == StorageType.String)
                    {
                        parameter.Set(Convert.ToString(row[column], CultureInfo.InvariantCulture));
                    }
                    else if (parameter.StorageType == StorageType.Double)
                    {
                        parameter.Set(Convert.ToDouble(row[column], CultureInfo.InvariantCulture));
                    }
                }
            }
        }
        DialogResult = DialogResult.OK;
        Close();
    }
}
