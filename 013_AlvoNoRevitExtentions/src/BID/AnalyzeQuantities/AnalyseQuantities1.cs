using System.Data;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlvoNo.Revit.Extentions.Common.Forms;

namespace AlvoNo.Revit.Extentions.BID.AnalyzeQuantities;

/// <summary>
/// The quantities of the model: the number of elements of each category, shown in a table.
/// </summary>
public class AnalyseQuantities1
{
    public void Proceed(UIApplication uiApp)
    {
        DataTable table = new DataTable();
        table.Columns.Add("Category");
        table.Columns.Add("Count", typeof(int));
        foreach (var group in new FilteredElementCollector(uiApp.ActiveUIDocument.Document).WhereElementIsNotElementType()
            .Where(e => e.Category != null).GroupBy(e => e.Category.Name).OrderBy(g => g.Key))
        {
            table.Rows.Add(group.Key, group.Count());
        }
        new FormShowData(table.DefaultView, "Quantities", DataGridViewSelectionMode.FullRowSelect, new[] { true, true }, new[] { 200, 80 }, new[] { "Category", "Count" }, 0d).ShowDialog();
    }
}
