// Stand-in for Revit's Autodesk.Revit.DB.FamilySymbol: a loadable family's type.
namespace Autodesk.Revit.DB
{
    public class FamilySymbol : ElementType
    {
        public FamilySymbol(Document document) : base(document) { }

        public Family Family { get; set; }
        public string FamilyName => Family?.Name;

        public bool IsActive { get; private set; }
        public void Activate() => IsActive = true;
    }
}
