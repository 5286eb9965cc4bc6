namespace AlvoNo.Revit.FramingExtensions4D.Forms.SmartDetails.Model;

/// <summary>
/// A selected element that detailing is placed on.
/// </summary>
public class SmartDetailHost
{
}
