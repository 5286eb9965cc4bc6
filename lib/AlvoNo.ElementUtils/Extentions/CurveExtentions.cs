using Autodesk.Revit.DB;

namespace AlvoNo.ElementUtils
{
    public static class CurveExtentions
    {
        /// <summary>
        /// The point projected onto the line's unbounded extension.
        /// </summary>
        public static XYZ GetPointProjected(this Line line, XYZ point)
        {
            XYZ direction = line.Direction;
            return line.Origin + direction * (point - line.Origin).DotProduct(direction);
        }
    }
}
