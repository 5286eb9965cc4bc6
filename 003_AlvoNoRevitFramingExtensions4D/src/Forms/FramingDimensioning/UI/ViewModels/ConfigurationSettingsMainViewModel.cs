using AlvoNo.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.Base;

namespace AlvoNo.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ViewModels
{
    /// <summary>
    /// View model of the dimensioning configuration settings dialog.
    /// </summary>
    public class ConfigurationSettingsMainViewModel : ViewModelBaseForDetails
    {
    }
}
