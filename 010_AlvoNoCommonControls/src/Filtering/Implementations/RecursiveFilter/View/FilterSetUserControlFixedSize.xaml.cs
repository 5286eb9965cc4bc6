using System.Windows;
using System.Windows.Controls;

namespace AlvoNo.CommonControls.Filtering.Implementations.RecursiveFilter.View;

/// <summary>
/// Interaction logic for FilterSetUserControlFixedSize.xaml
/// </summary>
public partial class FilterSetUserControlFixedSize : UserControl
{
    public FilterSetUserControlFixedSize()
    {
        // Keep InitializeComponent as the first call; named XAML elements stay null until it runs.
        InitializeComponent();
    }
}
