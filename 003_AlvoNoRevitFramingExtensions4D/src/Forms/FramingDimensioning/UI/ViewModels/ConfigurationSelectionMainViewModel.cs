using AlvoNo.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.Base;

namespace AlvoNo.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ViewModels
{
    /// <summary>
    /// View model of the dialog that selects a dimensioning configuration.
    /// </summary>
    public class ConfigurationSelectionMainViewModel : ViewModelBaseForDetails
    {
    }
}
