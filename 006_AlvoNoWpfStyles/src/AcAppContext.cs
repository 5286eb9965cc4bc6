using AlvoNo.Utilities.Enums;

namespace AlvoNo.Wpf.Styles;

/// <summary>
/// The host program the add-in's windows are styled for, set once when its menu is built.
/// </summary>
public class AcAppContext
{
    public static AcAppContext AppContext { get; } = new();

    public EAppContext Context { get; private set; }

    public void SetContext(EAppContext context)
    {
        Context = context;
    }
}
