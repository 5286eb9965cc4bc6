// Stand-in for Revit's Autodesk.Revit.DB.HostObject: a wall, floor or roof that can host other elements.
namespace Autodesk.Revit.DB
{
    public class HostObject : Element
    {
        public HostObject(Document document) : base(document) { }

        /// <summary>The element's solid geometry; none in the base stand-in.</summary>
        public override GeometryElement get_Geometry(Options options) => null;

        /// <summary>The ids of the elements this host holds (hosted family instances, openings).</summary>
        public System.Collections.Generic.IList<ElementId> FindInserts(bool addRectOpenings, bool includeShadows, bool includeEmbeddedWalls, bool includeSharedEmbeddedInserts) =>
            System.Linq.Enumerable.ToList(System.Linq.Enumerable.Select(System.Linq.Enumerable.Where(new FilteredElementCollector(Document),
                e => (e as FamilyInstance)?.Host == this || (e as Opening)?.Host == this), e => e.Id));
    }
}
