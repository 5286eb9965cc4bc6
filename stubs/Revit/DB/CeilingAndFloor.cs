// Stand-in for Revit's Autodesk.Revit.DB.CeilingAndFloor: the base of floors and ceilings.
namespace Autodesk.Revit.DB
{
    public class CeilingAndFloor : HostObject
    {
        public CeilingAndFloor(Document document) : base(document) { }
    }
}
