namespace AlvoNo.BimCore.Enums;

/// <summary>
/// Where a parameter is defined.
/// </summary>
public enum ParameterSource
{
    BuiltIn,
    Project,
    Shared
}
