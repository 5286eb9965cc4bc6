namespace AlvoNo.Revit.FramingExtensions4D.Forms.SmartDetails.VM;

/// <summary>
/// View model of the detailing configuration tree window.
/// </summary>
public class DetailsConfigurationTreeWindowVM
{
}
