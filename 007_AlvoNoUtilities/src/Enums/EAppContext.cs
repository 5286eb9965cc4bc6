namespace AlvoNo.Utilities.Enums;

/// <summary>
/// The host program the styles are shown in.
/// </summary>
public enum EAppContext
{
    Revit18
}
