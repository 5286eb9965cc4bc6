// Stand-in for Revit's Autodesk.Revit.DB.Plane: a plane by origin and normal.
namespace Autodesk.Revit.DB
{
    public class Plane : GeometryObject
    {
        private Plane(XYZ origin, XYZ normal, XYZ xVec)
        {
            Origin = origin;
            Normal = normal.Normalize();
            XVec = xVec.Normalize();
            YVec = Normal.CrossProduct(XVec).Normalize();
        }

        public XYZ Origin { get; }
        public XYZ Normal { get; }
        public XYZ XVec { get; }
        public XYZ YVec { get; }

        public static Plane CreateByNormalAndOrigin(XYZ normal, XYZ origin)
        {
            if (normal.IsZeroLength())
                throw new ArgumentsInconsistentException("The normal is a zero-length vector.");
            var n = normal.Normalize();
            var helper = System.Math.Abs(n.Z) < 0.9 ? XYZ.BasisZ : XYZ.BasisX;
            return new Plane(origin, n, helper.CrossProduct(n));
        }

        public static Plane CreateByThreePoints(XYZ a, XYZ b, XYZ c) =>
            new Plane(a, (b - a).CrossProduct(c - a), b - a);

        /// <summary>The point's coordinates on the plane (UV) and its distance from it.</summary>
        public void Project(XYZ point, out UV uv, out double distance)
        {
            var d = point - Origin;
            uv = new UV(d.DotProduct(XVec), d.DotProduct(YVec));
            distance = System.Math.Abs(d.DotProduct(Normal));
        }
    }
}
