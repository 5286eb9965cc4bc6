// Stand-in for Revit's Autodesk.Revit.DB.Phase: a named construction phase of the document.
namespace Autodesk.Revit.DB
{
    public class Phase : Element
    {
        public Phase(Document document, string name) : base(document)
        {
            Name = name;
            Category = new Category(BuiltInCategory.OST_Phases);
        }
    }
}
