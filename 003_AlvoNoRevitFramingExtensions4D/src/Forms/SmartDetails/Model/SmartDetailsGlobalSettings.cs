namespace AlvoNo.Revit.FramingExtensions4D.Forms.SmartDetails.Model;

/// <summary>
/// Settings of the running detailing tool.
/// </summary>
public static class SmartDetailsGlobalSettings
{
    public static SmartDetailsToolType SmartDetailsToolType { get; set; }
}
