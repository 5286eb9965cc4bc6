using System.Collections.Generic;

namespace AlvoNo.Revit.Extentions.Common.Controls.DataSerializations;

/// <summary>
/// The names of the browser's selected fields and groups.
/// </summary>
public class ElementFilterSelected
{
    public List<string> Fields { get; set; } = new List<string>();
    public List<string> Groups { get; set; } = new List<string>();
}
