using System;
using System.Collections.Generic;

namespace Ac.AppApi.Models.Menu
{
    /// <summary>
    /// The groups of commands an add-in shows in the dockable menu.
    /// </summary>
    [Serializable]
    public class DocableMenu
    {
        public List<DocableMenuGroup> MenuGroups { get; } = new List<DocableMenuGroup>();
    }
}
