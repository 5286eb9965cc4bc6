using AlvoNo.Utilities.Enums;

namespace AlvoNo.Wpf.Styles;

/// <summary>
/// The host program the add-in's windows are styled for, set once when its menu is built (no style
/// here reads it, so nothing is kept).
/// </summary>
public class AcAppContext
{
    public static AcAppContext AppContext { get; } = new();

    public void SetContext(EAppContext context)
    {
    }
}
