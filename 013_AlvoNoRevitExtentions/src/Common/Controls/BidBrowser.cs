using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace AlvoNo.Revit.Extentions.Common.Controls;

/// <summary>
/// A data table shown in a grid, with a tree of its groups and a row of buttons below.
/// </summary>
public class BidBrowser : UserControl
{
    public DataGridView dataGridView = new DataGridView() { Name = "dataGridView", Dock = DockStyle.Fill, AllowUserToAddRows = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect };
    public DataTable _dataTable = new DataTable();
    public TreeView TreeView = new TreeView() { Name = "TreeView" };
    public List<string> GroupFields = new List<string>();
    public ContextMenuStrip GridContextMenu = new ContextMenuStrip();
    public TableLayoutPanel tableLayoutPanel = new TableLayoutPanel() { Name = "tableLayoutPanel", Dock = DockStyle.Fill, ColumnCount = 1, RowCount = 2 };
    public TableLayoutPanel tableLayoutPanel4 = new TableLayoutPanel() { Name = "tableLayoutPanel4", Dock = DockStyle.Bottom, ColumnCount = 5, RowCount = 1, Height = 35 };
    public Button btGeneric = new Button() { Name = "btGeneric" };
    public Button buttonDrawTable = new Button() { Name = "buttonDrawTable" };
    public Button buttonExportToExcel = new Button() { Name = "buttonExportToExcel" };
    public Button ConfigureGroupingButton = new Button() { Name = "ConfigureGroupingButton" };

    /// <summary>
    /// Whether the grid's menu hides its copy-row command.
    /// </summary>
    public bool hideCopyRow = true;

    /// <summary>
    /// Raised after rows were inserted into the table.
    /// </summary>
    public event EventHandler AfterInsert;

    private readonly ToolStripMenuItem menuItemCopyRow = new ToolStripMenuItem() { Name = "menuItemCopyRow", Text = "Copy row" };
    private readonly ToolStripMenuItem menuItemDeleteRow = new ToolStripMenuItem() { Name = "menuItemDeleteRow", Text = "Delete row" };

    public BidBrowser()
    {
        // The grid's menu: copy and delete the selected rows; users of the browser insert their
        // own commands after these.
        menuItemCopyRow.Click += (s, e) => EditSelectedRows(copy: true);
        menuItemDeleteRow.Click += (s, e) => EditSelectedRows(copy: false);
        GridContextMenu.Items.Add(menuItemCopyRow);
        GridContextMenu.Items.Add(menuItemDeleteRow);
        GridContextMenu.Opening += (s, e) => menuItemCopyRow.Visible = !hideCopyRow;
        dataGridView.ContextMenuStrip = GridContextMenu;
        tableLayoutPanel4.Controls.Add(btGeneric, 0, 0);
        tableLayoutPanel4.Controls.Add(buttonDrawTable, 1, 0);
        tableLayoutPanel4.Controls.Add(buttonExportToExcel, 2, 0);
        tableLayoutPanel4.Controls.Add(ConfigureGroupingButton, 3, 0);
        tableLayoutPanel.Controls.Add(dataGridView, 0, 0);
        Controls.Add(tableLayoutPanel);
        Controls.Add(tableLayoutPanel4);
    }

    public DataGridView DataGridView => dataGridView;

    public DataTable DataTable
    {
        get => _dataTable;
        set => _dataTable = value;
    }

    /// <summary>
    /// Shows the table in the grid again (after its rows changed).
    /// </summary>
    public void SetUiData()
    {
        dataGridView.DataSource = null;
        dataGridView.DataSource = _dataTable;
    }

    private void EditSelectedRows(bool copy)
    {
        foreach (DataGridViewRow row in dataGridView.SelectedRows)
        {
            if (row.DataBoundItem is DataRowView view)
            {
                if (copy)
                {
                    _dataTable.Rows.Add(view.Row.ItemArray);
                }
                else
                {
                    view.Row.Delete();
                }
            }
        }
    }

    /// <summary>
    /// Ends the grid's pending edit so the table holds what the user typed.
    /// </summary>
    public void CollectUiData()
    {
        dataGridView.EndEdit();
        BindingContext?[_dataTable]?.EndCurrentEdit();
    }

    /// <summary>
    /// Rebuilds the group tree (one node per value of the first group field under an "All" root)
    /// and selects the node of the same text as the given one, else the root.
    /// </summary>
    public void UpdateTree(TreeNode selected)
    {
        string selectedText = selected?.Text;
        TreeView.Nodes.Clear();
        TreeNode root = TreeView.Nodes.Add("All");
        if (GroupFields.Count > 0 && _dataTable.Columns.Contains(GroupFields[0]))
        {
            foreach (DataRow row in _dataTable.Rows)
            {
                string value = Convert.ToString(row[GroupFields[0]]);
                if (!root.Nodes.ContainsKey(value))
                {
                    root.Nodes.Add(value, value);
                }
            }
        }
        TreeNode[] found = selectedText == null ? new TreeNode[0] : root.Nodes.Find(selectedText, false);
        TreeView.SelectedNode = found.Length > 0 ? found[0] : root;
    }

    /// <summary>
    /// The grid's side of the browser, where a caller may put its own controls beside the grid.
    /// </summary>
    public TableLayoutPanel tableLayoutPanelLeftSide => tableLayoutPanel;
}
