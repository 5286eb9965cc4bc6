using System.Collections.Generic;

namespace AlvoNo.Revit.FramingExtensions4D.Classes.CNC.ExportConfig
{
    /// <summary>
    /// The sheathing trimming settings, one item per trimming.
    /// </summary>
    public class SheathingTrimmingConfiguration
    {
        public List<SheetingTrimmingConfig> ConfigItems { get; set; } = new List<SheetingTrimmingConfig>();
    }
}
