namespace AlvoNo.Revit.FramingExtensions4D.Classes.Utils;
/// <summary>
/// Settings of the framing tools.
/// </summary>
public static class GLOBAL_SETTINGS {
    /// <summary>
    /// Shows every node of the configuration tree.
    /// </summary>
    public static bool OPEN_ALL_TREE;
}
