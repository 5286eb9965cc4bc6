using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.UI.Selection;

namespace AlvoNo.Revit.RAS.GlobalParameters {
    /// <summary>
    /// Supply space selection filter.
    /// </summary>
    public class RoomSpaceSelectionFilter : ISelectionFilter
    {
        /// <summary>
        /// Allows element.
        /// </summary>
        /// <param name="element">Element which will be allowed or not allowed for selection.</param>
        /// <returns>Returns if selection can be made.</returns>
        public bool AllowElement(Element element)
        {
            // Both architectural rooms and MEP spaces are accepted, so one pick can mix the two
            // kinds.
            if (element != null)
            {
                if ((element is Room) || (element is Space))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Allow reference.
        /// </summary>
        /// <param name="refer">Reference.</param>
        /// <param name="point">Point.</param>
        /// <returns></returns>
        public bool AllowReference(Reference refer, XYZ point)
        {
            // Reference picking is always refused, so faces and edges of rooms or spaces cannot be
            // selected.
            return false;
        }
    }
    public class RoomSelectionFilter : ISelectionFilter
    {
        /// <summary>
        /// Allows element.
        /// </summary>
        /// <param name="element">Element which will be allowed or not allowed for selection.</param>
        /// <returns>Returns if selection can be made.</returns>
        public bool AllowElement(Element element)
        {
            // Only architectural rooms pass this filter. Spaces are rejected.
            if ((element != null) && (element is Room))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Allow reference.
        /// </summary>
        /// <param name="refer">Reference.</param>
        /// <param name="point">Point.</param>
        /// <returns></returns>
        public bool AllowReference(Reference refer, XYZ point)
        {
            // Only whole elements can be picked. References are always refused.
            return false;
        }
    }
}
