using Autodesk.Revit.DB;
using SXYZ = AlvoNo.Revit.Extentions.Serialization.XYZ;

namespace AlvoNo.ElementUtils.StorageClasses
{
    public static class SerializableCurveFactory
    {
        /// <summary>
        /// The storable form of a line or an arc; null for no curve.
        /// </summary>
        public static SerializableCurve Create(Curve curve)
        {
            if (curve == null)
            {
                return null;
            }
            return new SerializableCurve
            {
                StartPoint = new SXYZ(curve.GetEndPoint(0)),
                EndPoint = new SXYZ(curve.GetEndPoint(1)),
                MiddlePoint = curve is Arc ? new SXYZ(curve.Evaluate(0.5, true)) : null
            };
        }
    }
}
