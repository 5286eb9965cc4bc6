using AlvoNo.Wpf.Extensions.Base;

namespace AlvoNo.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.Base
{
    /// <summary>
    /// Base of the dimensioning dialogs' view models: tells bindings of changes and asks its view to
    /// close with a result (CloseView raises Close).
    /// </summary>
    public class ViewModelBaseForDetails : ViewModelBase
    {
    }
}
