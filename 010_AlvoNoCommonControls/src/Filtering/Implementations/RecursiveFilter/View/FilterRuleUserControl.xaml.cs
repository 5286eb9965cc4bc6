using System.Windows;
using System.Windows.Controls;

namespace AlvoNo.CommonControls.Filtering.Implementations.RecursiveFilter.View;

public partial class FilterRuleUserControl : UserControl
{

    /// <summary>
    /// Sets no DataContext, so bindings resolve against the one inherited from the containing
    /// element.
    /// </summary>
    public FilterRuleUserControl()
    {
        this.InitializeComponent();
    }
}
