namespace AlvoNo.Revit.Extentions.Common.Controls.DataSerializations;

/// <summary>
/// A column of the element browser.
/// </summary>
public class Field
{
    public string Name { get; set; }
}
