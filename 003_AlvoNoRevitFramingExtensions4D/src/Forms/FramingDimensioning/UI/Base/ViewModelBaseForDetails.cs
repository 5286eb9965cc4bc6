using System;
using System.ComponentModel;

namespace AlvoNo.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.Base
{
    /// <summary>
    /// Base of the dimensioning dialogs' view models: tells bindings of changes and asks its view to
    /// close with a result.
    /// </summary>
    public class ViewModelBaseForDetails : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised by CloseView; the view closes with the result.
        /// </summary>
        public event Action<bool> Close;

        public void CloseView(bool result)
        {
            Close?.Invoke(result);
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
