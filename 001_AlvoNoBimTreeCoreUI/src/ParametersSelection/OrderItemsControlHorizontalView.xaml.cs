/*
 * Code-behind for a horizontal user control whose only code is the constructor, which builds the
 * XAML content through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace AlvoNo.BimTreeCore.UI.ParametersSelection
{
  /// <summary>
  /// Interakční logika pro OrderItemsControlHorizontalView.xaml
  /// </summary>
  public partial class OrderItemsControlHorizontalView : UserControl
  {
    #region ModuleConstructors
    public OrderItemsControlHorizontalView()
    {
      InitializeComponent();
    }
    #endregion
  }
}
