// Stand-in for Revit's Autodesk.Revit.DB.ElementLevelFilter: elements of a level.
namespace Autodesk.Revit.DB
{
    public class ElementLevelFilter : ElementFilter
    {
        private readonly ElementId _levelId;

        public ElementLevelFilter(ElementId levelId) { _levelId = levelId; }

        public override bool PassesFilter(Element element) => element.LevelId == _levelId;
    }
}
