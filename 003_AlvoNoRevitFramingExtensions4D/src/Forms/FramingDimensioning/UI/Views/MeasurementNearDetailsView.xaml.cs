/*
 * The constructor only runs InitializeComponent, so all of this control's layout and bindings come
 * from its XAML markup file.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace AlvoNo.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.Views
{
    /// <summary>
    /// Interaction logic for MeasurementNearDetailsView.xaml.
    /// </summary>
    public partial class MeasurementNearDetailsView
    {
        #region Constructors

        public MeasurementNearDetailsView()
        {
            InitializeComponent();
        }
        #endregion Constructors
    }
}
