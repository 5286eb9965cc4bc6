namespace AlvoNo.Revit.FramingExtensions4D.Forms.SmartDetails.Model;

/// <summary>
/// The kind of detailing configuration a window edits.
/// </summary>
public enum SmartDetailsConfigurationType
{
}
