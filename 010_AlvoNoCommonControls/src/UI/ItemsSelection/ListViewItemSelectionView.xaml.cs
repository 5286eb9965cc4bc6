/*
 * Code-behind for a WPF user control that adds no behavior beyond loading its XAML-defined layout.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace AlvoNo.CommonControls.UI.ItemsSelection;

[SuppressMessage("Maintainability", "CA1515", Justification = "WPF type is for internal consumption only")]
public partial class ListViewItemSelectionView : UserControl
{
    public ListViewItemSelectionView()
    {
        // Builds the markup's element tree; named elements are null before this runs.
        InitializeComponent();
    }
}
