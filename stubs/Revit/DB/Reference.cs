// Stand-in for Revit's Autodesk.Revit.DB.Reference: what the user picked: an element and the point on it.
namespace Autodesk.Revit.DB
{
    public class Reference
    {
        public Reference(Element element) : this(element, null) { }

        public Reference(Element element, XYZ globalPoint)
        {
            ElementId = element.Id;
            GlobalPoint = globalPoint;
        }

        public ElementId ElementId { get; }
        public XYZ GlobalPoint { get; }
    }
}
