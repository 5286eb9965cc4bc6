// Stand-in for Revit's Autodesk.Revit.DB.UV: a 2D point (in plan for room and space placement).
namespace Autodesk.Revit.DB
{
    public class UV
    {
        public UV(double u, double v) { U = u; V = v; }

        public double U { get; }
        public double V { get; }
    }
}
