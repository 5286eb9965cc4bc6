// Stand-in for Revit's Autodesk.Revit.DB.IntersectionResult: a point found on a curve and its distance.
namespace Autodesk.Revit.DB
{
    public class IntersectionResult
    {
        public IntersectionResult(XYZ point, double distance)
        {
            XYZPoint = point;
            Distance = distance;
        }

        public XYZ XYZPoint { get; }
        public double Distance { get; }
    }
}
