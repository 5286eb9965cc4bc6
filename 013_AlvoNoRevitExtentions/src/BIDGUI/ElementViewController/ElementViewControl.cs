using AlvoNo.Common.Excecutors.AppDomainBasedStatic;
using AlvoNo.ElementExtentions;
using AlvoNo.Global;
using Autodesk.Revit.DB;

namespace AlvoNo.Revit.Extentions.BIDGUI.ElementViewController;

/// <summary>
/// Shows again what a window's tools hid in the active view (a temporary hide or isolate),
/// directly or, for a modeless window, as a task of its domain.
/// </summary>
public class ElementViewControl
{
    private readonly DocumentContainer _docH;

    public ElementViewControl(DocumentContainer docH)
    {
        _docH = docH;
    }

    public FormDialogType FormDialogType { get; set; }

    public string ModelessDomainName { get; set; }

    public bool UnhideOnIsolate { get; set; }

    public bool UnhideCategoriesOnly { get; set; }

    public void UnhideHiddenElementsWithoutTask()
    {
        var view = _docH.UiDoc?.ActiveView;
        if (view != null && view.IsInTemporaryViewMode(TemporaryViewMode.TemporaryHideIsolate))
        {
            view.DisableTemporaryViewMode(TemporaryViewMode.TemporaryHideIsolate);
        }
    }

    public void UnhideHiddenElementsWithTask()
    {
        if (FormDialogType == FormDialogType.Modeless)
        {
            TaskExecutor.ExecuteTaskModalOrModless(UnhideHiddenElementsWithoutTask, ModelessDomainName);
        }
        else
        {
            UnhideHiddenElementsWithoutTask();
        }
    }
}
