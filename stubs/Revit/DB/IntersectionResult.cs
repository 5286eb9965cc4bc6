// Stand-in for Revit's Autodesk.Revit.DB.IntersectionResult: a point found on a curve and its distance.
namespace Autodesk.Revit.DB
{
    public class IntersectionResult
    {
        public IntersectionResult(XYZ point, double distance, double parameter)
        {
            XYZPoint = point;
            Distance = distance;
            Parameter = parameter;
        }

        public XYZ XYZPoint { get; }
        public double Distance { get; }
        public double Parameter { get; }
        public UV UVPoint { get; internal set; }
    }
}
