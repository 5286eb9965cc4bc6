// Stand-in for Revit's Autodesk.Revit.DB.LogicalOrFilter: elements passing any of the filters.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class LogicalOrFilter : ElementFilter
    {
        private readonly List<ElementFilter> _filters;

        public LogicalOrFilter(IList<ElementFilter> filters) { _filters = filters.ToList(); }

        public override bool PassesFilter(Element element) => _filters.Any(f => f.PassesFilter(element));
    }
}
