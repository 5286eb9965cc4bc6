/*
 * Lets hash-based collections match Revit lines by geometry: equality comes from LineUtils, and
 * the hash from the text of both endpoints.
 */
using Autodesk.Revit.DB;
using System.Collections.Generic;

namespace AlvoNo.Geometry
{
    public class LineComparer : IEqualityComparer<Line>
    {
        /// <summary>
        /// Сравнение линий по геометрии
        /// </summary>
        public bool Equals(Line x, Line y) => LineUtils.AreLinesEqual(x, y);
        public int GetHashCode(Line obj)
        {
            try
            {
                return (CurveUtils.GetEndPoint(obj, 0).ToString() + CurveUtils.GetEndPoint(obj, 1).ToString()).GetHashCode();
            }
            catch { }
            // If reading an endpoint throws, the line's own object hash is used.
            return obj.GetHashCode();
        }
    }
}
