using AlvoNo.Wpf.Extensions.EventsHandlers.WeakAction;

namespace AlvoNo.CommonControls.UI.TreeConfiguration.Classes;

/// <summary>
/// A tab with an image and buttons that add a copy of it or remove it through the owner's
/// actions.
/// </summary>
public class TreeViewTabProviderWithAddRemove : TreeViewTabProviderBase
{
    public TreeViewTabProviderWithAddRemove(WeakAction<TreeViewTabProviderWithAddRemove> addTabAction, WeakAction<TreeViewTabProviderWithAddRemove> removeTabAction)
    {
        AddTabAction = addTabAction;
        RemoveTabAction = removeTabAction;
    }

    public WeakAction<TreeViewTabProviderWithAddRemove> AddTabAction { get; }

    public WeakAction<TreeViewTabProviderWithAddRemove> RemoveTabAction { get; }

    public string TabInnerImage { get; set; }

    public bool TabOutterImageVisible { get; set; }

    public object Data { get; set; }
}
