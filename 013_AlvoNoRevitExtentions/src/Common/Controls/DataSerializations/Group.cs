namespace AlvoNo.Revit.Extentions.Common.Controls.DataSerializations;

/// <summary>
/// A grouping of the element browser's rows.
/// </summary>
public class Group
{
    public string Name { get; set; }
}
