/*
 * WPF user control code-behind whose constructor only loads its XAML-defined layout.
 */
using System.Windows.Controls;

namespace AlvoNo.CommonControls.UI.ItemsSelection;

public partial class SimpleMultiSelectionUserControl : UserControl
{
    public SimpleMultiSelectionUserControl()
    {
        InitializeComponent();
    }
}
