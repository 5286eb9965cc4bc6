using System;
using System.Collections.Generic;
using Autodesk.Revit.UI;

namespace AlvoNo.CommonControls.Models.Commands;

/// <summary>
/// The entries of a command menu, in the order they are added.
/// </summary>
public class ActionCommandProvider
{
    private readonly List<ActionCommandItem> _commands = new List<ActionCommandItem>();

    public IList<ActionCommandItem> Commands => _commands;

    public void AddCommand(string name, string displayName, string tooltip, object icon, Action<UIDocument> commandActionCallback)
    {
        _commands.Add(new ActionCommandItem
        {
            Name = name,
            DisplayName = displayName,
            Tooltip = tooltip,
            Icon = icon,
            CommandActionCallback = commandActionCallback
        });
    }

    public void AddSeparator()
    {
        _commands.Add(new ActionCommandItem { Name = ActionCommandItem.SeparatorName });
    }
}
