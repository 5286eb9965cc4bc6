/*
 * Code-behind for a dimension configuration control, and it only builds the control defined in its
 * XAML.
 */
using System.Windows.Controls;

namespace AlvoNo.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.Views
{
    public partial class DimensionConfigurationView
    {
        #region Constructors

        public DimensionConfigurationView()
        {
            InitializeComponent();
        }

        #endregion Constructors
    }
}
