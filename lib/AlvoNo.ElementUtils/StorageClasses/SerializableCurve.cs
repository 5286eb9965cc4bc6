using System.Xml.Serialization;
using Autodesk.Revit.DB;
using SXYZ = AlvoNo.Revit.Extentions.Serialization.XYZ;

namespace AlvoNo.ElementUtils.StorageClasses
{
    /// <summary>
    /// A line or an arc in a form that XML serialization can store: its end points, and for an
    /// arc a point in its middle.
    /// </summary>
    public class SerializableCurve
    {
        public SXYZ StartPoint { get; set; }

        public SXYZ EndPoint { get; set; }

        public SXYZ MiddlePoint { get; set; }

        [XmlIgnore]
        public bool MiddlePointSpecified => MiddlePoint != null;

        public Line GetLine()
        {
            return Line.CreateBound(StartPoint.GetXYZ(), EndPoint.GetXYZ());
        }

        public Curve GetCurve()
        {
            return MiddlePoint == null ? GetLine() : Arc.Create(StartPoint.GetXYZ(), EndPoint.GetXYZ(), MiddlePoint.GetXYZ());
        }
    }
}
