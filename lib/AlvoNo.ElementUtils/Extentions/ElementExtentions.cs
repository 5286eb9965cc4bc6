using System.Linq;
using Autodesk.Revit.DB;

namespace AlvoNo.ElementUtils
{
    public static class ElementExtentions
    {
        /// <summary>
        /// The element an ElementId parameter points to.
        /// </summary>
        public static Element GetParameterValueAsElement(this Element element, BuiltInParameter parameter)
        {
            Parameter p = element.get_Parameter(parameter);
            return p == null ? null : element.Document.GetElement(p.AsElementId());
        }

        /// <summary>
        /// The element's box (from the model, not a view).
        /// </summary>
        public static BoundingBoxXYZ GetBoundingBox(this Element element)
        {
            return element.get_BoundingBox(null);
        }
    }
}
