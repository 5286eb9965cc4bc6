/*
 * Code-behind for a window that drives a ViewModelBase DataContext: Loaded notifies the view model
 * once, Closing asks CanClose and cancels the close when it returns false, and CloseView sets
 * DialogResult before closing.
 */
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using AlvoNo.Wpf.Extensions.Base;
using AlvoNo.Wpf.Preload;

namespace AlvoNo.BimTreeCore.UI.Grouping
{
  /// <summary>
  /// Interaction logic for SimpleSelectItemsMainWindow.xaml
  /// </summary>
  public partial class SimpleSelectItemsMainWindow
  {

    #region ModuleConstructors
    public SimpleSelectItemsMainWindow()
    {
      // Runs before InitializeComponent, so whatever it loads is in place before the XAML content
      // is built.
      Preloader.Load();
      Closing += new CancelEventHandler(ViewClosing);
      Loaded += new RoutedEventHandler(MainView_Loaded);
      InitializeComponent();
    }
    #endregion


    #region EventHandlers
    private void MainView_Loaded(object sender, RoutedEventArgs e)
    {
      ((ViewModelBase)(DataContext)).ViewLoaded();
      // Detaching itself makes ViewLoaded run only on the first Loaded event, even if Loaded fires
      // again.
      Loaded -= MainView_Loaded;
    }

    private void ViewClosing(object sender, CancelEventArgs e)
    {
      var vm = ((ViewModelBase)(DataContext));

      if (!vm.CanClose())
      {
        e.Cancel = true;
        return;
      }
      vm.Close -= CloseView;
      vm.CloseView(true);
    }
    #endregion

    #region ViewImplementation

    public void CloseView(bool b)
    {
      DialogResult = b;
      ((ViewModelBase)(DataContext)).Close -= CloseView;
      Close();
    }
    #endregion
  }
}
