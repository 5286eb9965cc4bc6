using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace AlvoNo.ElementUtils
{
    public static class DocumentExtentions
    {
        /// <summary>
        /// The document's floor plan views (not templates).
        /// </summary>
        public static List<ViewPlan> GetFloorPlanViewsFromDocument(this Document document)
        {
            return new FilteredElementCollector(document).OfClass(typeof(ViewPlan)).Cast<ViewPlan>()
                .Where(v => v.ViewType == ViewType.FloorPlan && !v.IsTemplate).ToList();
        }
    }
}
