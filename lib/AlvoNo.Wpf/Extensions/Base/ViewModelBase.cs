using System;

namespace AlvoNo.Wpf.Extensions.Base;

/// <summary>
/// Base of the dialog view models. The window calls ViewLoaded once it is shown and asks CanClose
/// before closing; the view model closes the window by CloseView, which raises Close.
/// </summary>
public class ViewModelBase : BindableBase
{
    /// <summary>
    /// Raised with the dialog result; the window listening to it sets its DialogResult and closes.
    /// </summary>
    public event Action<bool> Close;

    public virtual void ViewLoaded()
    {
    }

    /// <summary>
    /// True unless a view model overrides it to keep its window open.
    /// </summary>
    public virtual bool CanClose()
    {
        return true;
    }

    public void CloseView(bool result)
    {
        Close?.Invoke(result);
    }
}
