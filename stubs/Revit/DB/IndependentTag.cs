// Stand-in for Revit's Autodesk.Revit.DB.IndependentTag: a tag annotating an element in a view.
namespace Autodesk.Revit.DB
{
    public class IndependentTag : Element
    {
        public IndependentTag(Document document) : base(document) { }
    }
}
