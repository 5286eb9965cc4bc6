namespace AlvoNo.Revit.FramingExtensions4D.Forms.SmartDetails.Model;

/// <summary>
/// A detailing configuration.
/// </summary>
public class SmartDetailsConfiguration
{
}
