// Stand-in for Revit's Autodesk.Revit.DB.Curve: a bounded curve between two end points.
namespace Autodesk.Revit.DB
{
    public abstract class Curve : GeometryObject
    {
        protected XYZ[] Ends = new XYZ[2];

        public bool IsBound => true;
        public virtual double Length => Ends[0].DistanceTo(Ends[1]);
        public virtual double ApproximateLength => Length;

        public XYZ GetEndPoint(int index) => Ends[index];

        public abstract XYZ Evaluate(double parameter, bool normalized);
        public abstract Curve CreateTransformed(Transform transform);
        public abstract Curve CreateReversed();
    }
}
