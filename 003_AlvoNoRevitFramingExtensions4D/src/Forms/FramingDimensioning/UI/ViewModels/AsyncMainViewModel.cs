using AlvoNo.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.Base;

namespace AlvoNo.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ViewModels
{
    /// <summary>
    /// View model of the collapsible dimensioning window.
    /// </summary>
    public class AsyncMainViewModel : ViewModelBaseForDetails
    {
    }
}
