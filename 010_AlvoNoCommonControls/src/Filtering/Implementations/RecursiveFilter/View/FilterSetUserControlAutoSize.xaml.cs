using System.Windows;
using System.Windows.Controls;

namespace AlvoNo.CommonControls.Filtering.Implementations.RecursiveFilter.View;

/// <summary>
/// Interaction logic for FilterSetUserControlAutoSize.xaml
/// </summary>
public partial class FilterSetUserControlAutoSize : UserControl
{
    /// <summary>
    /// The constructor takes no arguments, which lets XAML markup create this control directly.
    /// </summary>
    public FilterSetUserControlAutoSize()
    {
        this.InitializeComponent();
    }
}
