using System.Windows.Controls;

namespace AlvoNo.CommonControls.LoadFamilies;

public partial class MultiSelectItemsControl : UserControl
{
    public MultiSelectItemsControl()
    {
        InitializeComponent();
    }
}
