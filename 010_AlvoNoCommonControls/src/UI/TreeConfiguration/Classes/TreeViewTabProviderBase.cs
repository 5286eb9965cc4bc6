using AlvoNo.CommonControls.UI.TreeConfiguration.Classes.Interfaces;

namespace AlvoNo.CommonControls.UI.TreeConfiguration.Classes;

/// <summary>
/// A tab of the configuration tree: the tag selects its page, the names are its captions.
/// </summary>
public class TreeViewTabProviderBase : ITreeViewTabProvider
{
    public string TAG { get; set; }

    public string DisplayName { get; set; }

    public string GroupBoxDisplayName { get; set; }
}
