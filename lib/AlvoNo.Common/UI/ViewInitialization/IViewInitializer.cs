using System.Windows;

namespace AlvoNo.Common.UI.ViewInitialization;

/// <summary>
/// Prepares a view after its XAML is loaded and before its view model is attached.
/// </summary>
public interface IViewInitializer
{
    void InitializeView(Window view);
}
