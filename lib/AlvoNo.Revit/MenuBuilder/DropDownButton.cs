using System.Collections.Generic;
using System.Drawing;
using Autodesk.Revit.UI;

namespace AlvoNo.Revit.MenuBuilder
{
    /// <summary>
    /// A ribbon button that drops down a list of commands and separators.
    /// </summary>
    public class DropDownButton : MenuItem
    {
        public DropDownButton(string name, string text)
        {
            Name = name;
            Text = text;
        }

        public string Name { get; }
        public string Text { get; }
        public Bitmap LargeImage { get; set; }
        public List<MenuItem> Items { get; } = new List<MenuItem>();

        /// <summary>
        /// The Revit button, once MenuCreator has created it.
        /// </summary>
        public PulldownButton CreatedButton { get; internal set; }
    }
}
