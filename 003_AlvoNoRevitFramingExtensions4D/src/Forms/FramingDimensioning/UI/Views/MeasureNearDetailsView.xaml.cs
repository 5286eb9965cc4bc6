/*
 * The constructor only runs InitializeComponent, so all of this control's layout and bindings come
 * from its XAML markup.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace AlvoNo.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.Views
{
    /// <summary>
    /// Interaction logic for MeasureNearDetailsView.xaml.
    /// </summary>
    public partial class MeasureNearDetailsView
    {
        #region Constructors

        public MeasureNearDetailsView()
        {
            InitializeComponent();
        }
        #endregion Constructors
    }
}
