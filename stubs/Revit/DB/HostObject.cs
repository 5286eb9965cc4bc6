// Stand-in for Revit's Autodesk.Revit.DB.HostObject: an element that hosts others (walls, floors, roofs).
namespace Autodesk.Revit.DB
{
    public class HostObject : Element
    {
        public HostObject(Document document) : base(document) { }
    }
}
