// Stand-in for Revit's Autodesk.Revit.UI.PushButtonData: a button that runs an IExternalCommand class.
namespace Autodesk.Revit.UI
{
    public class PushButtonData : RibbonItemData
    {
        public PushButtonData(string name, string text, string assemblyName, string className) : base(name, text)
        {
            AssemblyName = assemblyName;
            ClassName = className;
        }

        public string AssemblyName { get; set; }
        public string ClassName { get; set; }
        public string AvailabilityClassName { get; set; }

        internal override RibbonItem Create() => new PushButton(this);
    }
}
