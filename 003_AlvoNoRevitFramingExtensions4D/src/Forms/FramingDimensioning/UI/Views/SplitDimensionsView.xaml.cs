/*
 * The constructor only calls InitializeComponent, so the control's content and bindings are
 * defined in its XAML.
 */
using System.Windows.Controls;

namespace AlvoNo.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.Views
{
    /// <summary>
    /// Interaction logic for SplitDimensionsView.xaml.
    /// </summary>
    public partial class SplitDimensionsView
    {
        #region Constructors

        public SplitDimensionsView()
        {
            InitializeComponent();
        }

        #endregion Constructors
    }
}
