namespace AlvoNo.Revit.FramingExtensions4D.Forms.PartConfiguration.VM
{
    /// <summary>
    /// The sheathing settings of a part configuration.
    /// </summary>
    public class SheathingConfigurationVM
    {
    }
}
