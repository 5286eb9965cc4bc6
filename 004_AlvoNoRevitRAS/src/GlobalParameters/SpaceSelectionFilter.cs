using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.UI.Selection;


namespace AlvoNo.Revit.RAS.GlobalParameters
{
    /// <summary>
    /// Supply space selection filter.
    /// </summary>
    public class SpaceSelectionFilter : ISelectionFilter
    {
        /// <summary>
        /// Allows element.
        /// </summary>
        /// <param name="element">Element which will be allowed or not allowed for selection.</param>
        /// <returns>Returns if selection can be made.</returns>
        public bool AllowElement(Element element)
        {
            // Only MEP spaces pass this filter. Rooms are rejected.
            if ((element != null) && (element is Space))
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
            // Selecting a reference such as a face or edge is never allowed, so only whole
            // elements can be picked.
            return false;
        }
    }
    /// <summary>
    /// This class represents selection filters of class.
    /// </summary>
    public class LevelSelectionFilter : ISelectionFilter
    {
        /// <summary>
        /// Allow element.
        /// </summary>
        /// <param name="element">Element.</param>
        /// <returns>True if allowed.</returns>
        public bool AllowElement(Element element)
        {
            // Only levels can be picked. The type check also rejects null, so the null test adds
            // nothing.
            if ((element != null) && (element is Level))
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
        /// <returns>True if allwoed.</returns>
        public bool AllowReference(Reference refer, XYZ point)
        {
            // Reference picking is always refused. Levels can be chosen only as whole elements.
            return false;
        }
    }
}
