using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using AlvoNo.ElementExtentions;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace AlvoNo.Revit.Extentions.Common.Controls;

/// <summary>
/// The element browser control: the elements of the chosen categories, one row each, with their
/// number, name and the chosen parameters in a grid. The hidden column AGAElementHid holds each
/// row's element.
/// </summary>
public class ElementBrowser : UserControl
{
    public UIApplication uiApp;
    public BidBrowser bidBrowser = new BidBrowser();
    public Label labelNumberOfRows = new Label() { Name = "labelNumberOfRows", Dock = DockStyle.Bottom };

    /// <summary>
    /// Whether the grid's menu offers creating shared parameters.
    /// </summary>
    public bool IncludeSharedParametersCreationMenuItem;

    /// <summary>
    /// The categories shown (set by MODIFY2_TEST).
    /// </summary>
    public HashSet<long> CategoryIds = new HashSet<long>();

    /// <summary>
    /// The parameter columns shown after number and name (set by MODIFY2_TEST).
    /// </summary>
    public List<ParameterInfo> Parameters = new List<ParameterInfo>();

    private readonly List<KeyValuePair<Element, KeyValuePair<string, object>>> _edits = new List<KeyValuePair<Element, KeyValuePair<string, object>>>();

    public ElementBrowser()
    {
        bidBrowser.dataGridView.CellValueChanged += dataGridView_CellValueChanged;
        bidBrowser.Dock = DockStyle.Fill;
        Controls.Add(bidBrowser);
        Controls.Add(labelNumberOfRows);
    }

    public BidBrowser BidBrowser => bidBrowser;

    /// <summary>
    /// Reloads the rows from the model. With keepSelection the rows of the elements selected
    /// before stay selected.
    /// </summary>
    public void RefreshAllData(bool keepSelection)
    {
        List<ElementId> selected = keepSelection ? GetSelectedElements().Select(e => e.Id).ToList() : new List<ElementId>();
        _edits.Clear();
        List<Element> elements = uiApp?.ActiveUIDocument == null ? new List<Element>()
            : new FilteredElementCollector(uiApp.ActiveUIDocument.Document).WhereElementIsNotElementType()
                .Where(e => e.Category != null && CategoryIds.Contains(e.Category.Id.Value)).ToList();
        // Without chosen columns every parameter of the listed elements is a column.
        List<ParameterInfo> columns = Parameters.Count > 0 ? Parameters
            : elements.SelectMany(e => e.GetOrderedParameters()).Where(p => p.StorageType != StorageType.ElementId)
                .GroupBy(p => p.Definition.Name).Select(g => new ParameterInfo(g.Key, g.First().StorageType)).ToList();
        DataTable table = new DataTable();
        table.Columns.Add("AGAElementHid", typeof(ElementInfoCS));
        table.Columns.Add("Id", typeof(long));
        table.Columns.Add("Number", typeof(string));
        table.Columns.Add("Name", typeof(string));
        foreach (ParameterInfo parameter in columns.Where(p => !table.Columns.Contains(p.Name)))
        {
            table.Columns.Add(parameter.Name, parameter.StorageType == StorageType.Double ? typeof(double) : typeof(string));
        }
        {
            foreach (Element element in elements)
            {
                DataRow row = table.NewRow();
                row["AGAElementHid"] = new ElementInfoCS(element, true);
                row["Id"] = element.Id.Value;
                row["Number"] = (element as SpatialElement)?.Number ?? "";
                row["Name"] = element.Name;
                foreach (ParameterInfo info in columns)
                {
                    Parameter parameter = element.LookupParameter(info.Name);
                    if (parameter != null)
                    {
                        row[info.Name] = parameter.StorageType == StorageType.Double ? (object)parameter.AsDouble() : parameter.AsValueString() ?? "";
                    }
                }
                table.Rows.Add(row);
            }
        }
        bidBrowser.DataTable = table;
        bidBrowser.dataGridView.DataSource = table;
        if (bidBrowser.dataGridView.Columns.Contains("AGAElementHid"))
        {
            bidBrowser.dataGridView.Columns["AGAElementHid"].Visible = false;
            bidBrowser.dataGridView.Columns["Id"].ReadOnly = true;
        }
        labelNumberOfRows.Text = table.Rows.Count.ToString();
        bidBrowser.dataGridView.ClearSelection();
        foreach (DataGridViewRow row in bidBrowser.dataGridView.Rows)
        {
            DataRow bound = GetBoundRow(row);
            if (bound != null && selected.Contains(((ElementInfoCS)bound["AGAElementHid"]).Element.Id))
            {
                row.Selected = true;
            }
        }
    }

    /// <summary>
    /// Writes the cells edited since the rows were loaded to the elements' parameters of the
    /// columns' names (numbers to number parameters, text to the others); read-only parameters and
    /// values that do not convert are left as they are.
    /// </summary>
    public void ApplyChanges()
    {
        foreach (KeyValuePair<Element, KeyValuePair<string, object>> edit in _edits)
        {
            Parameter parameter = edit.Key.LookupParameter(edit.Value.Key);
            object value = edit.Value.Value;
            if (parameter == null || parameter.IsReadOnly || value == null || value is System.DBNull)
            {
                continue;
            }
            switch (parameter.StorageType)
            {
                case StorageType.String: parameter.Set(System.Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture)); break;
                case StorageType.Double: parameter.Set(System.Convert.ToDouble(value, System.Globalization.CultureInfo.InvariantCulture)); break;
                case StorageType.Integer: parameter.Set(System.Convert.ToInt32(value, System.Globalization.CultureInfo.InvariantCulture)); break;
            }
        }
        _edits.Clear();
    }

    private void dataGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
    {
        if (e.RowIndex < 0 || e.ColumnIndex < 0)
        {
            return;
        }
        DataRow row = GetBoundRow(bidBrowser.dataGridView.Rows[e.RowIndex]);
        if (row?["AGAElementHid"] is ElementInfoCS info)
        {
            _edits.Add(new KeyValuePair<Element, KeyValuePair<string, object>>(info.Element,
                new KeyValuePair<string, object>(bidBrowser.dataGridView.Columns[e.ColumnIndex].DataPropertyName, bidBrowser.dataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Value)));
        }
    }

    /// <summary>
    /// The data row a grid row shows.
    /// </summary>
    public DataRow GetBoundRow(DataGridViewRow row)
    {
        return (row?.DataBoundItem as DataRowView)?.Row;
    }

    /// <summary>
    /// The rows selected, or the rows of the selected cells.
    /// </summary>
    public List<ElementInfoCS> GetSelectedElementInfoCSList()
    {
        IEnumerable<DataGridViewRow> rows = bidBrowser.dataGridView.SelectedRows.Cast<DataGridViewRow>();
        if (!rows.Any())
        {
            rows = bidBrowser.dataGridView.SelectedCells.Cast<DataGridViewCell>().Select(c => c.OwningRow).Distinct();
        }
        return rows.Select(GetBoundRow).Where(r => r != null).Select(r => (ElementInfoCS)r["AGAElementHid"]).ToList();
    }

    public List<Element> GetSelectedElements()
    {
        return GetSelectedElementInfoCSList().Select(i => i.Element).ToList();
    }
}
