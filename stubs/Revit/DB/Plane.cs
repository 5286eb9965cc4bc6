// Stand-in for Revit's Autodesk.Revit.DB.Plane: a plane through an origin with a unit normal.
namespace Autodesk.Revit.DB
{
    public class Plane : GeometryObject
    {
        private Plane(XYZ normal, XYZ origin)
        {
            Normal = normal.Normalize();
            Origin = origin;
        }

        public static Plane CreateByNormalAndOrigin(XYZ normal, XYZ origin)
        {
            if (normal.IsZeroLength())
                throw new ArgumentsInconsistentException("The normal is a zero-length vector.");
            return new Plane(normal, origin);
        }

        public XYZ Normal { get; }
        public XYZ Origin { get; }
    }
}
