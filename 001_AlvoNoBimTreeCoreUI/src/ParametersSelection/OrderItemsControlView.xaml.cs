/*
 * Code-behind for a user control whose constructor only builds its XAML content via
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace AlvoNo.BimTreeCore.UI.ParametersSelection
{
  /// <summary>
  /// Interakční logika pro OrderItemsControlView.xaml
  /// </summary>
  public partial class OrderItemsControlView : UserControl
  {
    #region ModuleConstructors
    public OrderItemsControlView()
    {
      InitializeComponent();
    }
    #endregion
  }
}
