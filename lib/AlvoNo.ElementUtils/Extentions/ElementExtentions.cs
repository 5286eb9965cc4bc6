using System.Linq;
using Autodesk.Revit.DB;

namespace AlvoNo.ElementUtils
{
    public static class ElementExtentions
    {
        public static Parameter GetParameter(this Element element, BuiltInParameter parameter)
        {
            return element.get_Parameter(parameter);
        }

        public static Parameter GetParameter(this Element element, string name)
        {
            return element.LookupParameter(name);
        }

        /// <summary>
        /// The value as stored (double, int, string or ElementId), or null when the element lacks it.
        /// </summary>
        public static object GetParameterValue(this Element element, BuiltInParameter parameter)
        {
            Parameter p = element.get_Parameter(parameter);
            if (p == null)
            {
                return null;
            }
            switch (p.StorageType)
            {
                case StorageType.Double: return p.AsDouble();
                case StorageType.Integer: return p.AsInteger();
                case StorageType.ElementId: return p.AsElementId();
                default: return p.AsString();
            }
        }

        /// <summary>
        /// The element an ElementId parameter points to.
        /// </summary>
        public static Element GetParameterValueAsElement(this Element element, BuiltInParameter parameter)
        {
            Parameter p = element.get_Parameter(parameter);
            return p == null ? null : element.Document.GetElement(p.AsElementId());
        }

        public static Element GetObjectTypeAsElement(this Element element)
        {
            return element.Document.GetElement(element.GetTypeId());
        }

        /// <summary>
        /// The phase of a view, or the phase an element belongs to (phase parameter of a view,
        /// spatial element, else its created phase); null when none.
        /// </summary>
        public static Phase GetPhase(this Element element)
        {
            Parameter p = element.get_Parameter(BuiltInParameter.VIEW_PHASE)
                ?? element.get_Parameter(BuiltInParameter.ROOM_PHASE_ID)
                ?? element.get_Parameter(BuiltInParameter.PHASE_CREATED);
            return p == null ? null : element.Document.GetElement(p.AsElementId()) as Phase;
        }

        /// <summary>
        /// The element's box (from the model, not a view).
        /// </summary>
        public static BoundingBoxXYZ GetBoundingBox(this Element element)
        {
            return element.get_BoundingBox(null);
        }

        public static Level GetLevel(this Element element)
        {
            return element.Document.GetElement(element.LevelId) as Level;
        }
    }
}
