using AlvoNo.CommonControls.UI.TreeConfiguration.Classes.Interfaces;
using AlvoNo.Wpf.Extensions.ObservableCollections;

namespace AlvoNo.CommonControls.UI.TreeConfiguration.Classes;

/// <summary>
/// A node of the configuration tree with the tabs it shows.
/// </summary>
public class TreeViewNodeProvider
{
    public TreeViewNodeProvider(string name, ObservableCollectionEx<ITreeViewTabProvider> tabsProvider, string tag)
    {
        Name = name;
        TabsProvider = tabsProvider;
        TAG = tag;
    }

    public string Name { get; set; }

    public string TAG { get; set; }

    public ObservableCollectionEx<ITreeViewTabProvider> TabsProvider { get; }

    public AdvancedExportSettingsVisibility VisibilitySettings { get; set; }

    public string ImageResourceName { get; set; }

    public object Data { get; set; }
}
