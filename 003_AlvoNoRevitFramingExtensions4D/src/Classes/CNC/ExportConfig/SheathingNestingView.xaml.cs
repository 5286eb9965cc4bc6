/*
 * Code-behind for a WPF user control whose constructor builds its content from the matching XAML.
 */
using System;
using System.Windows.Controls;
using Microsoft.Win32;

namespace AlvoNo.Revit.FramingExtensions4D.Classes.CNC.ExportConfig
{
    /// <summary>
    /// Interaction logic for SheathingNestingView.xaml
    /// </summary>
    public partial class SheathingNestingView : UserControl
    {
        public SheathingNestingView()
        {
            try
            {
                // Creates the child elements declared in the XAML; before this runs, the control
                // is empty.
                InitializeComponent();

            }
            catch (Exception)
            {

            }

        }
    }
}
