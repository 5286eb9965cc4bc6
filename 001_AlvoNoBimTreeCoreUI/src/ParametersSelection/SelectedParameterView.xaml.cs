/*
 * Code-behind for a user control whose two PreviewKeyDown handlers each pass the pressed key from
 * a DataGrid sender to the SelectRowByKeyPress extension, swallowing any exception.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using AlvoNo.Common.ExtensionMethods;

namespace AlvoNo.BimTreeCore.UI.ParametersSelection
{
    /// <summary>
    /// Interaction logic for SelectedParameterView.xaml
    /// </summary>
    public partial class SelectedParameterView : UserControl
  {
    public SelectedParameterView()
    {
      InitializeComponent();

    }

    private void AvailableParametersDatagrid_OnPreviewKeyDown(object sender, KeyEventArgs e)
    {
      try
      {
        // A sender that is not a DataGrid gives null, and the null-conditional call then does
        // nothing.
        var obj = sender as DataGrid;


        obj?.SelectRowByKeyPress(e.Key);
      }
      catch (Exception)
      {
      }
    }

    private void SelectedParametersDatagrid_OnPreviewKeyDown(object sender, KeyEventArgs e)
    {
      try
      {
        var obj = sender as DataGrid;

        obj?.SelectRowByKeyPress(e.Key);
      }
      catch (Exception)
      {
      }
    }
  }
}
