// Stand-in for Revit's Autodesk.Revit.UI.PushButton: a button on a panel that runs a command class.
namespace Autodesk.Revit.UI
{
    public class PushButton : RibbonButton
    {
        internal PushButton(PushButtonData data) : base(data)
        {
            ClassName = data.ClassName;
        }

        public string ClassName { get; }
    }
}
