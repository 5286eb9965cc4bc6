using System.Xml.Serialization;
using Autodesk.Revit.DB;

namespace AlvoNo.ElementUtils.StorageClasses
{
    /// <summary>
    /// A stored curve of any kind; SerializableCurve is the same stored curve under its other name.
    /// </summary>
    public class SerializableCurveGeneral
    {
        public SerializableCurve SerializedCurve { get; set; }

        [XmlIgnore]
        public SerializableCurve SerializableCurve
        {
            get { return SerializedCurve; }
            set { SerializedCurve = value; }
        }

        [XmlIgnore]
        public Curve Curve => SerializedCurve?.GetCurve();
    }
}
