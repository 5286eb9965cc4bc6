// Stand-in for Revit's Autodesk.Revit.DB.Outline: a box between two corners, used by bounding-box filters.
namespace Autodesk.Revit.DB
{
    public class Outline
    {
        public Outline(XYZ minimumPoint, XYZ maximumPoint)
        {
            MinimumPoint = minimumPoint;
            MaximumPoint = maximumPoint;
        }

        public XYZ MinimumPoint { get; set; }
        public XYZ MaximumPoint { get; set; }

        /// <summary>Scales the box about its centre.</summary>
        public void Scale(double factor)
        {
            var c = (MinimumPoint + MaximumPoint) / 2;
            MinimumPoint = c + (MinimumPoint - c) * factor;
            MaximumPoint = c + (MaximumPoint - c) * factor;
        }
    }
}
