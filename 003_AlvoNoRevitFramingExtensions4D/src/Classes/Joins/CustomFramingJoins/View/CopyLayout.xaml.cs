/*
 * A dialog lists layouts; its close handler stores the user's selection and reports success to the
 * caller.
 */
using System.Windows;
using System.Windows.Controls;
using AlvoNo.Revit.FramingExtensions4D.Classes.Joins.CustomFramingJoins.Model;

namespace AlvoNo.Revit.FramingExtensions4D.Classes.Joins.CustomFramingJoins.View 
{
    /// <summary>
    /// Interaction logic for CopyLayout.xaml
    /// </summary>
    public partial class CopyLayout
    {
        public CopyLayout()
        {
            this.InitializeComponent();
        }

        public CustomConnectionBaseBase SelectedLayout { get; private set; }

        private void CloseWindow(object sender, RoutedEventArgs e)
        {
            // The as cast yields null when nothing is selected, leaving SelectedLayout at its
            // previous value, null on a new window.
            var selectedLayout = ConfigurationsListBox.SelectedItem as CustomConnectionBaseBase;
            if (selectedLayout != null)
            {
                SelectedLayout = selectedLayout;
            }

            // ShowDialog reports true even without a selection, so callers must check
            // SelectedLayout for null.
            this.DialogResult = true;
            this.Close();
        }
    }
}
