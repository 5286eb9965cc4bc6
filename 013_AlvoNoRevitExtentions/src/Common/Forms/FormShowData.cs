using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace AlvoNo.Revit.Extentions.Common.Forms;

/// <summary>
/// A dialog showing a table of data in a grid, from which the user picks rows and confirms with OK.
/// </summary>
public class FormShowData : Form
{
    public DataGridView dataGrid = new DataGridView() { Name = "dataGrid" };
    public Label _msg = new Label();
    private readonly Button buttonOk = new Button();
    public readonly Button buttonCancel = new Button();
    private readonly bool[] _visible;
    private readonly int[] _widths;
    private readonly string[] _headers;

    /// <summary>
    /// The columns get the visibility, width and header at their index; the first frozenColumns
    /// columns stay in place when the grid scrolls.
    /// </summary>
    public FormShowData(DataView data, string caption, DataGridViewSelectionMode selectionMode, bool[] visible, int[] widths, string[] headers, int frozenColumns, Size size)
        : this(data, caption, selectionMode, visible, widths, headers, (double)frozenColumns)
    {
        Size = size;
    }

    public FormShowData(DataView data, string caption, DataGridViewSelectionMode selectionMode, bool[] visible, int[] widths, string[] headers, double frozenColumns)
    {
        _visible = visible;
        _widths = widths;
        _headers = headers;
        Text = caption;
        StartPosition = FormStartPosition.CenterScreen;
        Size = new Size(400, 400);

        _msg.Dock = DockStyle.Top;
        dataGrid.Dock = DockStyle.Fill;
        dataGrid.AllowUserToAddRows = false;
        dataGrid.AllowUserToDeleteRows = false;
        dataGrid.ReadOnly = true;
        dataGrid.SelectionMode = selectionMode;
        dataGrid.DataSource = data;
        dataGrid.DataBindingComplete += (s, e) => FormatColumns((int)frozenColumns);

        buttonOk.Name = "buttonOk";
        buttonOk.Text = "OK";
        buttonOk.DialogResult = DialogResult.OK;
        buttonCancel.Name = "buttonCancel";
        buttonCancel.Text = "Cancel";
        buttonCancel.DialogResult = DialogResult.Cancel;
        TableLayoutPanelOkCancel.Controls.Add(buttonOk, 1, 0);
        TableLayoutPanelOkCancel.Controls.Add(buttonCancel, 2, 0);

        Controls.Add(dataGrid);
        Controls.Add(_msg);
        Controls.Add(TableLayoutPanelOkCancel);
        AcceptButton = buttonOk;
        CancelButton = buttonCancel;
    }

    private void FormatColumns(int frozenColumns)
    {
        for (int i = 0; i < dataGrid.Columns.Count; i++)
        {
            DataGridViewColumn column = dataGrid.Columns[i];
            if (_visible != null && i < _visible.Length) column.Visible = _visible[i];
            if (_widths != null && i < _widths.Length) column.Width = _widths[i];
            if (_headers != null && i < _headers.Length) column.HeaderText = _headers[i];
            column.Frozen = i < frozenColumns;
        }
    }

    /// <summary>
    /// The row of buttons under the grid (a free first column, then OK and Cancel).
    /// </summary>
    public TableLayoutPanel TableLayoutPanelOkCancel = new TableLayoutPanel() { Name = "TableLayoutPanelOkCancel", Dock = DockStyle.Bottom, ColumnCount = 3, RowCount = 1, Height = 35 };

    public Button buttonOK => buttonOk;

    /// <summary>
    /// The columns get the visibility and width at their index; no headers or frozen columns.
    /// </summary>
    public FormShowData(DataView data, string caption, DataGridViewSelectionMode selectionMode, bool[] visible, int[] widths)
        : this(data, caption, selectionMode, visible, widths, null, 0.0)
    {
    }
}
