using System.Drawing;
using Autodesk.Revit.UI;

namespace AlvoNo.Revit.MenuBuilder
{
    /// <summary>
    /// A button that runs the command class ClassName from the assembly at AssemblyPath.
    /// </summary>
    public class Command : MenuItem
    {
        public Command(string name, string text, string assemblyPath, string className)
        {
            Name = name;
            Text = text;
            AssemblyPath = assemblyPath;
            ClassName = className;
        }

        public Command(string name, string text, string assemblyPath, string className, Bitmap largeImage)
            : this(name, text, assemblyPath, className)
        {
            LargeImage = largeImage;
        }

        public string Name { get; }
        public string Text { get; }
        public string AssemblyPath { get; }
        public string ClassName { get; }
        public string ToolTip { get; set; }
        public string LongDescription { get; set; }
        public Bitmap LargeImage { get; set; }
        public Bitmap ToolTipImage { get; set; }

        /// <summary>
        /// Whether the button can be clicked once created.
        /// </summary>
        public bool Enabled { get; set; } = true;

        /// <summary>
        /// The Revit button, once MenuCreator has created it.
        /// </summary>
        public PushButton CreatedButton { get; internal set; }

        internal PushButtonData CreateData()
        {
            return new PushButtonData(Name, Text, AssemblyPath, ClassName) { ToolTip = ToolTip, LongDescription = LongDescription };
        }
    }
}
