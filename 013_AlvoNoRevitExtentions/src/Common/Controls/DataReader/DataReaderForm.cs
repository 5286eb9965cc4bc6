using System.Windows.Forms;
using Autodesk.Revit.UI;

namespace AlvoNo.Revit.Extentions.Common.Controls.DataReader;

/// <summary>
/// A dialog showing a type table through a DataReaderControl.
/// </summary>
public class DataReaderForm : Form
{
    protected DataReaderControl dataReader = new DataReaderControl() { Name = "dataReader", Dock = DockStyle.Fill };

    public DataReaderForm(UIApplication uiApp, string title)
    {
        Text = title;
        Size = new System.Drawing.Size(900, 500);
        StartPosition = FormStartPosition.CenterScreen;
        dataReader.UiApp = uiApp;
        Button buttonOk = new Button() { Name = "buttonOk", Text = "OK", DialogResult = DialogResult.OK };
        Button buttonCancel = new Button() { Name = "buttonCancel", Text = "Cancel", DialogResult = DialogResult.Cancel };
        dataReader.bidBrowser.tableLayoutPanel4.Controls.Add(buttonOk, 4, 0);
        Controls.Add(dataReader);
        AcceptButton = buttonOk;
        CancelButton = buttonCancel;
    }
}
