using System.ComponentModel;

namespace AlvoNo.Wpf.Extensions.Base;

/// <summary>
/// Base of the bindable models: tells bound views which property changed.
/// </summary>
public class BindableBase : INotifyPropertyChanged
{
    public event PropertyChangedEventHandler PropertyChanged;

    protected void OnPropertyChanged(string propertyName)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
