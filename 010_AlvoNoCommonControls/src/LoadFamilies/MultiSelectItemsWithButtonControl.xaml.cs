using System.Windows;
using System.Windows.Controls;

namespace AlvoNo.CommonControls.LoadFamilies;

/// <summary>
/// Interaction logic for MultiSelectItemsWithButtonControl.xaml
/// </summary>
public partial class MultiSelectItemsWithButtonControl : UserControl
{
    /// <summary>
    /// InitializeComponent builds the XAML-defined tree; named elements are null before it runs.
    /// </summary>
    public MultiSelectItemsWithButtonControl()
    {
        InitializeComponent();
    }
}
