using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace AlvoNo.ElementUtils
{
    public static class HostUtils
    {
        /// <summary>
        /// The family instances hosted by the element.
        /// </summary>
        public static List<Element> FindElementsHostetByElement(Element host, Document doc)
        {
            return new FilteredElementCollector(doc).OfClass(typeof(FamilyInstance))
                .Where(e => ((FamilyInstance)e).Host?.Id == host.Id).ToList();
        }
    }
}
