namespace AlvoNo.Revit.FramingExtensions4D.Classes.CNC.ExportConfig
{
    /// <summary>
    /// The sheathing layers, inner and outer, a setting applies to.
    /// </summary>
    public class UtilizedLayers
    {
        public bool Inner { get; set; }

        public bool Outer { get; set; }

        /// <summary>
        /// Applies to the layers it did not apply to, and not to the others.
        /// </summary>
        public void InverseUtilizedLayers()
        {
            Inner = !Inner;
            Outer = !Outer;
        }
    }
}
