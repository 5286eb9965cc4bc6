/*
 * Builds the common measure rule settings control and lets the OrderedMeasureDetails element act
 * as both drag source and drop target, so its items can be dragged.
 */
using System.Windows.Controls;
using GongSolutions.Wpf.DragDrop;

namespace AlvoNo.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.Views
{
    public partial class MeasureRuleCommonSettingsView
    {
        #region Constructors

        public MeasureRuleCommonSettingsView()
        {
            InitializeComponent();
            DragDrop.SetIsDragSource(OrderedMeasureDetails,true);
            DragDrop.SetIsDropTarget(OrderedMeasureDetails,true);
        }

        #endregion Constructors
    }
}
