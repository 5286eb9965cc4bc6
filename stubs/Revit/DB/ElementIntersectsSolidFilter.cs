// Stand-in for Revit's Autodesk.Revit.DB.ElementIntersectsSolidFilter: passes elements whose solid
// geometry overlaps the given solid with some volume (plain planar case: vertical prisms).
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class ElementIntersectsSolidFilter : ElementFilter
    {
        private readonly Solid _solid;

        public ElementIntersectsSolidFilter(Solid solid) { _solid = solid; }

        public override bool PassesFilter(Element element) =>
            (element.get_Geometry(new Options()) ?? new GeometryElement(new GeometryObject[0])).OfType<Solid>()
                .Any(s => BooleanOperationsUtils.ExecuteBooleanOperation(s, _solid, BooleanOperationsType.Intersect).Volume > 1e-9);
    }
}
