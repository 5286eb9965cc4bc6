using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;

namespace AlvoNo.Revit.Extentions.Utilities;

/// <summary>
/// Lets the user choose one of the parameters the elements of a category carry.
/// </summary>
public static class InstaceTextParametersGetter
{
    /// <summary>
    /// Shows the shared number parameters of the category's first element (matching the name
    /// filter, if one is given) and returns the chosen name; empty when nothing was chosen.
    /// </summary>
    public static string GetParameterOnlyShared(Document document, Category category, string nameFilter, ForgeTypeId specTypeId, string selectedName, bool instanceOnly, string caption)
    {
        Element element = new FilteredElementCollector(document).OfCategory(category.BuiltInCategory).WhereElementIsNotElementType().FirstElement();
        if (element == null)
        {
            return string.Empty;
        }
        var names = element.GetOrderedParameters()
            .Where(p => p.IsShared && p.StorageType == StorageType.Double && (string.IsNullOrEmpty(nameFilter) || p.Definition.Name.Contains(nameFilter)))
            .Select(p => p.Definition.Name).Distinct().OrderBy(n => n).ToArray();
        using (var form = new Form { Name = "InstaceTextParametersGetter", Text = caption, Width = 320, Height = 320, StartPosition = FormStartPosition.CenterScreen, MinimizeBox = false, MaximizeBox = false })
        {
            var listBox = new ListBox { Name = "listBoxParameters", Dock = DockStyle.Fill };
            listBox.Items.AddRange(names);
            listBox.SelectedItem = names.Contains(selectedName) ? selectedName : null;
            var panel = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            var buttonCancel = new Button { Name = "buttonCancel", Text = "Cancel", DialogResult = DialogResult.Cancel };
            var buttonOk = new Button { Name = "buttonOk", Text = "OK", DialogResult = DialogResult.OK };
            panel.Controls.AddRange(new Control[] { buttonCancel, buttonOk });
            form.Controls.Add(listBox);
            form.Controls.Add(panel);
            form.AcceptButton = buttonOk;
            form.CancelButton = buttonCancel;
            return form.ShowDialog() == DialogResult.OK && listBox.SelectedItem is string name ? name : string.Empty;
        }
    }
}
