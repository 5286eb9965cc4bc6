// Stand-in for Revit's Autodesk.Revit.DB.HostObject: a wall, floor or roof that can host other elements.
namespace Autodesk.Revit.DB
{
    public class HostObject : Element
    {
        public HostObject(Document document) : base(document) { }

        /// <summary>The element's solid geometry; none in the base stand-in.</summary>
        public virtual GeometryElement get_Geometry(Options options) => null;
    }
}
