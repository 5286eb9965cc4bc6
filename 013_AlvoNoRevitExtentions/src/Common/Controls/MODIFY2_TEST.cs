using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using AlvoNo.ElementExtentions;
using AlvoNo.Global;
using AlvoNo.Revit.Extentions.Common.Controls.Modify2.Controllers;
using Autodesk.Revit.UI;

namespace AlvoNo.Revit.Extentions.Common.Controls;

/// <summary>
/// The element browser dialog: the elements of the chosen categories and their parameters in a
/// grid. OK writes the edited cells to the elements; OK and Cancel close it (ExitCode OnClosing); Pick closes it with ExitCode Refresh so the
/// caller lets the user pick an element and shows it again. A caller may add its own buttons to
/// tableLayoutPanel1, which close it with their own exit code.
/// </summary>
public class MODIFY2_TEST : Form
{
    public ElementBrowser elementBrowser = new ElementBrowser() { Name = "elementBrowser", Dock = DockStyle.Fill };
    public TableLayoutPanel tableLayoutPanel1 = new TableLayoutPanel() { Name = "tableLayoutPanel1", Dock = DockStyle.Bottom, ColumnCount = 6, RowCount = 1, Height = 35 };
    public Button buttonAdjustView = new Button() { Name = "buttonAdjustView", Text = "Adjust view" };
    private readonly Button buttonPickCategories = new Button() { Name = "buttonPickCategories", Text = "Pick" };
    private readonly Button buttonOk = new Button() { Name = "buttonOk", Text = "OK", DialogResult = DialogResult.OK };
    private readonly Button buttonCancel = new Button() { Name = "buttonCancel", Text = "Cancel", DialogResult = DialogResult.Cancel };
    private readonly List<ParameterInfo> _parameters;
    private bool _initialized;

    public MODIFY2_TEST() : this(null)
    {
    }

    /// <summary>
    /// A browser showing the given parameters as columns.
    /// </summary>
    public MODIFY2_TEST(List<ParameterInfo> parameters)
    {
        _parameters = parameters;
        Size = new System.Drawing.Size(800, 500);
        StartPosition = FormStartPosition.CenterScreen;
        tableLayoutPanel1.Controls.Add(buttonPickCategories, 0, 0);
        tableLayoutPanel1.Controls.Add(buttonAdjustView, 1, 0);
        tableLayoutPanel1.Controls.Add(buttonOk, 4, 0);
        tableLayoutPanel1.Controls.Add(buttonCancel, 5, 0);
        buttonPickCategories.Click += (s, e) => { ExitCode = FormExitCodes.Refresh; Close(); };
        buttonOk.Click += (s, e) => { ExitCode = FormExitCodes.OnClosing; elementBrowser.ApplyChanges(); };
        buttonCancel.Click += (s, e) => ExitCode = FormExitCodes.OnClosing;
        Controls.Add(elementBrowser);
        Controls.Add(tableLayoutPanel1);
        AcceptButton = buttonOk;
        CancelButton = buttonCancel;
    }

    /// <summary>
    /// A browser without columns of its own; the flags and names are the tool-box variant's
    /// options, which the plain browser does not need.
    /// </summary>
    public MODIFY2_TEST(bool toolbox, bool editable, string title, string name) : this(null)
    {
        if (!string.IsNullOrEmpty(title))
        {
            Text = title;
        }
    }

    public Modify2CommonCommandsCntroller FormController;
    public HashSet<long> CategoryIds = new HashSet<long>();
    public string BidLibraryLocation;
    public FormExitCodes ExitCode = FormExitCodes.OnClosing;

    public void DissablePickCategoriesButton(bool disable)
    {
        buttonPickCategories.Enabled = !disable;
    }

    /// <summary>
    /// Fills the browser with the elements of the categories (the selected elements' categories
    /// when none are set) and shows it. The file names the stored columns of the controller.
    /// </summary>
    public DialogResult ShowDialog(UIApplication uiApp, string selectedParametersFile)
    {
        elementBrowser.uiApp = uiApp;
        if (!_initialized)
        {
            _initialized = true;
            if (CategoryIds.Count == 0)
            {
                var document = uiApp.ActiveUIDocument.Document;
                foreach (var element in uiApp.ActiveUIDocument.Selection.GetElementIds().Select(id => document.GetElement(id)).Where(e => e?.Category != null))
                {
                    CategoryIds.Add(element.Category.Id.Value);
                }
            }
            elementBrowser.CategoryIds = CategoryIds;
            FormController ??= new Modify2CommonCommandsCntroller();
            FormController._elementBrowser = elementBrowser;
            FormController.selectedParametersFileName = selectedParametersFile;
            FormController.InitalizeMenuCommands();
            FormController.DefaultColumnsInitialization();
            elementBrowser.Parameters = (_parameters ?? FormController.FormDefaultParameters ?? new List<ParameterInfo>()).ToList();
            elementBrowser.bidBrowser.dataGridView.ContextMenuStrip = FormController.GridContextMenu;
        }
        elementBrowser.RefreshAllData(false);
        return ShowDialog();
    }
}
