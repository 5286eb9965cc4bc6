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

    public ElementBrowser()
    {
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
        DataTable table = new DataTable();
        table.Columns.Add("AGAElementHid", typeof(ElementInfoCS));
        table.Columns.Add("Id", typeof(long));
        table.Columns.Add("Number", typeof(string));
        table.Columns.Add("Name", typeof(string));
        foreach (ParameterInfo parameter in Parameters.Where(p => !table.Columns.Contains(p.Name)))
        {
            table.Columns.Add(parameter.Name, parameter.StorageType == StorageType.Double ? typeof(double) : typeof(string));
        }
        if (uiApp?.ActiveUIDocument != null)
        {
            foreach (Element element in new FilteredElementCollector(uiApp.ActiveUIDocument.Document).WhereElementIsNotElementType())
            {
                if (element.Category == null || !CategoryIds.Contains(element.Category.Id.Value))
                {
                    continue;
                }
                DataRow row = table.NewRow();
                row["AGAElementHid"] = new ElementInfoCS(element, true);
                row["Id"] = element.Id.Value;
                row["Number"] = (element as SpatialElement)?.Number ?? "";
                row["Name"] = element.Name;
                foreach (ParameterInfo info in Parameters)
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
