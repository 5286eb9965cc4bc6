namespace AlvoNo.Revit.Extentions.Utilities;

/// <summary>
/// A dialog that opens its help page on F1.
/// </summary>
public interface IF1Help
{
}
