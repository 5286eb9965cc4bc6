// Stand-in for Revit's Autodesk.Revit.DB.View: a view of the model that holds annotations.
namespace Autodesk.Revit.DB
{
    public class View : Element
    {
        public View(Document document) : base(document) { }
    }
}
