/*
 * Code-behind for a user control that calls Preloader.Load before InitializeComponent, so that
 * loading is done before its XAML content is built.
 */
using System.Windows;
using System.Windows.Controls;
using AlvoNo.Wpf.Preload;

namespace AlvoNo.BimTreeCore.UI.Grouping
{
  /// <summary>
  /// Interakční logika pro SimpleSelectItemsView.xaml
  /// </summary>
  public partial class SimpleSelectItemsView : UserControl
  {


    #region ModuleConstructors
    public SimpleSelectItemsView()
    {
      Preloader.Load();
      InitializeComponent();
    }
    #endregion
  }
}
