using System;
using System.Collections.Generic;
using System.Windows.Forms;
using AlvoNo.ElementExtentions;
using AlvoNo.Revit.Extentions.Common.Controls.DataSerializations;

namespace AlvoNo.Revit.Extentions.Common.Controls.Modify2.Controllers;

/// <summary>
/// The element browser's controller: its stored filter, default columns and the grid's context
/// menu. An add-in derives from it to add its own commands.
/// </summary>
public class Modify2CommonCommandsCntroller
{
    /// <summary>
    /// The browser this controller serves (set by MODIFY2_TEST).
    /// </summary>
    public ElementBrowser _elementBrowser;

    /// <summary>
    /// The file name under which the browser's chosen fields and groups are stored.
    /// </summary>
    public string groupingFileName = "";

    /// <summary>
    /// The file name under which the default columns are stored.
    /// </summary>
    public string selectedParametersFileName = "";

    /// <summary>
    /// The columns the browser shows when nothing is stored.
    /// </summary>
    public List<ParameterInfo> FormDefaultParameters = new List<ParameterInfo>();

    public ContextMenuStrip GridContextMenu = new ContextMenuStrip();

    protected ToolStripMenuItem menuItemShowRoomData;
    protected ToolStripMenuItem menuItemCalculateElevations;
    protected ToolStripMenuItem menuItemCalculateCoordinates;
    protected ToolStripMenuItem menuItemDeleteRows;

    /// <summary>
    /// The stored filter and its selection (empty lists when nothing is stored).
    /// </summary>
    public virtual void GetFilter(out ElementFilter filter, out ElementFilterSelected filterSelected)
    {
        filter = new ElementFilter() { Fields = new List<Field>(), Groups = new List<Group>(), SerializationName = groupingFileName };
        filterSelected = filter.DeserializeSelected() ?? new ElementFilterSelected();
    }

    public virtual void DefaultColumnsInitialization()
    {
        FormDefaultParameters = new List<ParameterInfo>();
    }

    public virtual void cmGrid_Opening(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// The common commands, then a separator before which derived controllers insert theirs (up to
    /// four places before it). Delete rows takes the selected rows off the grid's list.
    /// </summary>
    public virtual void InitalizeMenuCommands()
    {
        GridContextMenu.Items.Clear();
        menuItemShowRoomData = new ToolStripMenuItem() { Name = "menuItemShowRoomData" };
        menuItemCalculateElevations = new ToolStripMenuItem() { Name = "menuItemCalculateElevations" };
        menuItemCalculateCoordinates = new ToolStripMenuItem() { Name = "menuItemCalculateCoordinates" };
        menuItemDeleteRows = new ToolStripMenuItem() { Name = "menuItemDeleteRows", Text = "Delete rows" };
        menuItemDeleteRows.Click += (sender, e) => { foreach (DataGridViewRow row in _elementBrowser.bidBrowser.dataGridView.SelectedRows) _elementBrowser.bidBrowser.dataGridView.Rows.Remove(row); };
        GridContextMenu.Items.Add(menuItemShowRoomData);
        GridContextMenu.Items.Add(menuItemCalculateElevations);
        GridContextMenu.Items.Add(menuItemCalculateCoordinates);
        GridContextMenu.Items.Add(menuItemDeleteRows);
        GridContextMenu.Items.Add(new ToolStripSeparator());
        GridContextMenu.Opening += (sender, e) => cmGrid_Opening(sender, e);
    }
}
