// Stand-in for Revit's Autodesk.Revit.DB.Plane: a plane through an origin with a normal.
namespace Autodesk.Revit.DB
{
    public class Plane : GeometryObject
    {
        private Plane(XYZ normal, XYZ origin) { Normal = normal; Origin = origin; }

        public static Plane CreateByNormalAndOrigin(XYZ normal, XYZ origin) => new Plane(normal, origin);

        public XYZ Normal { get; }
        public XYZ Origin { get; }
    }
}
