namespace AlvoNo.Revit.FramingExtensions4D.Classes.CNC.ExportConfig
{
    /// <summary>
    /// One sheathing trimming and the layers it applies to.
    /// </summary>
    public class SheetingTrimmingConfig
    {
        public string Uid { get; set; }

        public UtilizedLayers ValidForLayers { get; set; } = new UtilizedLayers();
    }
}
