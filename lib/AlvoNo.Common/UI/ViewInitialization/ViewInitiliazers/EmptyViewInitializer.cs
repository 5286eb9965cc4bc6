using System.Windows;

namespace AlvoNo.Common.UI.ViewInitialization.ViewInitiliazers;

/// <summary>
/// Leaves the view as it is.
/// </summary>
public class EmptyViewInitializer : IViewInitializer
{
    public void InitializeView(Window view)
    {
    }
}
