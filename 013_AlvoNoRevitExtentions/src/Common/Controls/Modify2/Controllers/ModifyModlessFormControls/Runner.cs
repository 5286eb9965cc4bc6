using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using AlvoNo.ElementExtentions;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace AlvoNo.Revit.Extentions.Common.Controls.Modify2.Controllers.ModifyModlessFormControls;

/// <summary>
/// Opens the modeless element browser. Work its controls ask for runs in Revit's API context:
/// it is queued (EnqueueTask) and run when Revit is idle.
/// </summary>
public class Runner
{
    private static readonly Queue<Action> Tasks = new Queue<Action>();
    private readonly UIApplication _uiApp;
    private readonly string _title;

    public Runner(UIApplication uiApp, string title)
    {
        _uiApp = uiApp;
        _title = title;
    }

    /// <summary>
    /// Which elements of the categories the browser lists (all when unset).
    /// </summary>
    public Func<Element, bool> FilterElementFunction;

    /// <summary>
    /// Called for each listed element, to attach the add-in's own data to its row.
    /// </summary>
    public Action<ElementInfoCS> CollectAdditionalInfoForElement;

    /// <summary>
    /// The columns shown first, and the groups their names fall in.
    /// </summary>
    public List<ParameterInfo> FormDefaultParameters = new List<ParameterInfo>();
    public Dictionary<string, List<string>> FormDefaultGrouping = new Dictionary<string, List<string>>();

    /// <summary>
    /// Raised as the grid formats each cell.
    /// </summary>
    public event DataGridViewCellFormattingEventHandler CellFormatting;

    /// <summary>
    /// The open browser window; null until ModifyElementsModless opened one.
    /// </summary>
    public ModifyFormModless modifyFormBimTreeModless;

    /// <summary>
    /// Queues work for Revit's API context; it runs at Revit's next idle moment.
    /// </summary>
    public static void EnqueueTask(Action task)
    {
        Tasks.Enqueue(task);
    }

    private static void RunTasks(object sender, EventArgs e)
    {
        while (Tasks.Count > 0)
        {
            Tasks.Dequeue()();
        }
    }

    /// <summary>
    /// Opens the browser on the elements of the categories that pass the filter, with the
    /// controller's commands in the grid's menu.
    /// </summary>
    public void ModifyElementsModless(Modify2CommonCommandsCntrollerModless controller, string libraryPath, HashSet<long> categoryIds, bool toolbox)
    {
        var form = new ModifyFormModless(_title);
        var browser = form.elementBrowser;
        browser.uiApp = _uiApp;
        browser.CategoryIds = categoryIds;
        browser.Parameters = FormDefaultParameters.ToList();
        browser.FilterElementFunction = FilterElementFunction;
        browser.CollectAdditionalInfoForElement = CollectAdditionalInfoForElement;
        controller._elementBrowser = browser;
        controller.InitalizeMenuCommands();
        browser.bidBrowser.dataGridView.ContextMenuStrip = controller.GridContextMenu;
        browser.bidBrowser.dataGridView.CellFormatting += (s, e) => CellFormatting?.Invoke(s, e);
        browser.RefreshDataHEAVY(false);
        _uiApp.Idling -= RunTasks;
        _uiApp.Idling += RunTasks;
        form.FormClosed += (s, e) => _uiApp.Idling -= RunTasks;
        modifyFormBimTreeModless = form;
        form.Show();
    }
}
