/*
 * Code-behind for a user control that adds no logic beyond building its XAML content through
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace AlvoNo.BimTreeCore.UI.ParametersSelection
{
  /// <summary>
  /// Interakční logika pro AddRemoveItemsControlView.xaml
  /// </summary>
  public partial class AddRemoveItemsControlView : UserControl
  {
    #region ModuleConstructors

    public AddRemoveItemsControlView()
    {
      InitializeComponent();
    }
    #endregion

  }
}
