// Stand-in for Revit's Autodesk.Revit.DB.GraphicsStyle: the style of a (sub)category, e.g. a line style.
namespace Autodesk.Revit.DB
{
    public class GraphicsStyle : Element
    {
        internal GraphicsStyle(Document document, Category category) : base(document)
        {
            Name = category.Name;
        }

    }
}
