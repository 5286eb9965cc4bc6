// Stand-in for Revit's Autodesk.Revit.DB.Material: a named material.
namespace Autodesk.Revit.DB
{
    public class Material : Element
    {
        public Material(Document document, string name) : base(document) { Name = name; }
    }
}
