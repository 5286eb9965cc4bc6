using System;

namespace Ac.AppApi.Models.Menu
{
    /// <summary>
    /// One command of the dockable menu: the command class in its assembly, and its caption.
    /// </summary>
    [Serializable]
    public class DockableMenuItem
    {
        public DockableMenuItem(string name, string text, string assemblyPath, string className)
        {
            Name = name;
            Text = text;
            AssemblyPath = assemblyPath;
            ClassName = className;
        }

        public string Name { get; }
        public string Text { get; }
        public string AssemblyPath { get; }
        public string ClassName { get; }
        public string ToolTip { get; set; }

        public DockableMenuItem(string name, string text, string assemblyPath, string className, System.Drawing.Bitmap image)
            : this(name, text, assemblyPath, className)
        {
            Image = image;
        }

        public System.Drawing.Bitmap Image { get; }
        public bool Enabled { get; set; } = true;
    }
}
