// Stand-in for Revit's Autodesk.Revit.DB.FamilyInstanceFilter: passes instances of one family type.
namespace Autodesk.Revit.DB
{
    public class FamilyInstanceFilter : ElementFilter
    {
        private readonly ElementId _familySymbolId;

        public FamilyInstanceFilter(Document document, ElementId familySymbolId) { _familySymbolId = familySymbolId; }

        public override bool PassesFilter(Element element) => element is FamilyInstance instance && instance.GetTypeId() == _familySymbolId;
    }
}
