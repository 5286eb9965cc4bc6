using System.Collections.Generic;
using Autodesk.Revit.UI;

namespace AlvoNo.Revit.MenuBuilder
{
    /// <summary>
    /// A ribbon panel: its id, its title and the items MenuCreator puts on it.
    /// </summary>
    public class Panel
    {
        public Panel(string id, string name)
        {
            Id = id;
            Name = name;
        }

        public string Id { get; }
        public string Name { get; }
        public List<MenuItem> Items { get; } = new List<MenuItem>();

        /// <summary>
        /// The Revit panel, once MenuCreator has created it.
        /// </summary>
        public RibbonPanel CreatedPanel { get; internal set; }
    }
}
