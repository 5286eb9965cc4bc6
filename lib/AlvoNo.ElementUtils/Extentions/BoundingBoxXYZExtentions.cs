using Autodesk.Revit.DB;

namespace AlvoNo.ElementUtils
{
    public static class BoundingBoxXYZExtentions
    {
        public static Outline GetOutline(this BoundingBoxXYZ box)
        {
            return box == null ? null : new Outline(box.Min, box.Max);
        }
    }
}
