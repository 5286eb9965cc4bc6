// Stand-in for Revit's Autodesk.Revit.UI.PushButtonData: a button that runs an IExternalCommand class.
namespace Autodesk.Revit.UI
{
    public class PushButtonData : RibbonItemData
    {
        public PushButtonData(string name, string text, string assemblyName, string className) : base(name, text)
        {
            ClassName = className;
        }

        public string ClassName { get; set; }

        internal override RibbonItem Create() => new PushButton(this);
    }
}
