// Stand-in for Revit's Autodesk.Revit.DB.HostObjAttributes: the type of a host object (wall or floor type).
namespace Autodesk.Revit.DB
{
    public class HostObjAttributes : ElementType
    {
        public HostObjAttributes(Document document) : base(document) { }
    }
}
