using System.Windows;
using System.Windows.Controls;

namespace AlvoNo.CommonControls.Filtering.Implementations.RecursiveFilter.View;

/// <summary>
/// Interaction logic for FilterSetUserControl.xaml
/// </summary>
public partial class FilterSetUserControl : UserControl
{
    /// <summary>
    /// The constructor adds no state; layout and bindings come entirely from the compiled XAML.
    /// </summary>
    public FilterSetUserControl()
    {
        this.InitializeComponent();
    }
}
