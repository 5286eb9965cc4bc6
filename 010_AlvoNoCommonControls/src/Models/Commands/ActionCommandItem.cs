using System;
using Autodesk.Revit.UI;

namespace AlvoNo.CommonControls.Models.Commands;

/// <summary>
/// One entry of a command menu: its name (a key), text, tooltip, icon and what it runs; an
/// entry named "--Separator--" is a separator.
/// </summary>
public class ActionCommandItem
{
    public const string SeparatorName = "--Separator--";

    public string Name { get; set; }

    public string DisplayName { get; set; }

    public string Tooltip { get; set; }

    public object Icon { get; set; }

    public Action<UIDocument> CommandActionCallback { get; set; }
}
