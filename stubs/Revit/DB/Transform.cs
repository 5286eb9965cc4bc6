// Stand-in for Revit's Autodesk.Revit.DB.Transform: an affine transform (basis and origin).
namespace Autodesk.Revit.DB
{
    public class Transform
    {
        public static Transform Identity => new Transform();

        public XYZ Origin { get; set; } = XYZ.Zero;
        public XYZ BasisX { get; set; } = XYZ.BasisX;
        public XYZ BasisY { get; set; } = XYZ.BasisY;
        public XYZ BasisZ { get; set; } = XYZ.BasisZ;

        public static Transform CreateTranslation(XYZ vector) => new Transform { Origin = vector };

        public XYZ OfVector(XYZ v) => BasisX * v.X + BasisY * v.Y + BasisZ * v.Z;
        public XYZ OfPoint(XYZ p) => Origin + OfVector(p);

        /// <summary>The inverse of an orthonormal transform (rotation and translation).</summary>
        public Transform Inverse
        {
            get
            {
                var t = new Transform
                {
                    BasisX = new XYZ(BasisX.X, BasisY.X, BasisZ.X),
                    BasisY = new XYZ(BasisX.Y, BasisY.Y, BasisZ.Y),
                    BasisZ = new XYZ(BasisX.Z, BasisY.Z, BasisZ.Z),
                };
                t.Origin = -t.OfVector(Origin);
                return t;
            }
        }
    }
}
