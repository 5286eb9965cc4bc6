// Stand-in for Revit's Autodesk.Revit.DB.Reference: a reference to an element (or to a point of it).
namespace Autodesk.Revit.DB
{
    public class Reference
    {
        public Reference(Element element)
        {
            ElementId = element.Id;
        }

        public ElementId ElementId { get; }
    }
}
