namespace Ac.WpfControls;

/// <summary>
/// Constructed by Preloader.Load so that this library is loaded before its first window.
/// </summary>
public class IntegerUpDown
{
}
