namespace AlvoNo.Revit.FramingExtensions4D.Classes.CNC.ExportConfig
{
    /// <summary>
    /// The advanced CNC export settings.
    /// </summary>
    public class AdvancedConfigVM
    {
    }
}
