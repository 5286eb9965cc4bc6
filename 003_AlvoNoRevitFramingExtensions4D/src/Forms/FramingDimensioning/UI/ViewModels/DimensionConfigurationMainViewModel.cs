using AlvoNo.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.Base;

namespace AlvoNo.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ViewModels
{
    /// <summary>
    /// View model of the dimension configuration dialog.
    /// </summary>
    public class DimensionConfigurationMainViewModel : ViewModelBaseForDetails
    {
        /// <summary>
        /// Called once the view is loaded; this fragment has nothing to read then.
        /// </summary>
        public void Load()
        {
        }
    }
}
