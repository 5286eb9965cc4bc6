using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace AlvoNo.Geometry
{
    public static class ElementGeometryExtensions
    {
        /// <summary>
        /// The element's solids; empty ones are left out unless asked for.
        /// </summary>
        public static List<Solid> GetSolids(this Element element, bool includeEmpty)
        {
            return element.get_Geometry(new Options()).OfType<Solid>().Where(s => includeEmpty || s.Volume > 0).ToList();
        }
    }
}
