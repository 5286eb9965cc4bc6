namespace AlvoNo.CommonControls.UI.TreeConfiguration;

/// <summary>
/// The configuration tree window: the tabs of the selected node.
/// </summary>
public partial class TreeConfigMainWindow
{
    public TreeConfigMainWindow()
    {
        InitializeComponent();
    }

    /// <summary>
    /// The selected tree node.
    /// </summary>
    public object NodeData { get; set; }
}
