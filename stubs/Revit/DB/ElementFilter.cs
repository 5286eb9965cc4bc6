// Stand-in for Revit's Autodesk.Revit.DB.ElementFilter: a test a collector applies to each element.
namespace Autodesk.Revit.DB
{
    public abstract class ElementFilter
    {
        internal abstract bool Passes(Element element);
    }
}
