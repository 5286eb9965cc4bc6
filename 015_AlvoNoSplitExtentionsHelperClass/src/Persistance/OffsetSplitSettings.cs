using System.Xml.Serialization;
using AlvoNo.ElementExtentions;

namespace AlvoNo.SplitExtentions.Persistance
{
    /// <summary>
    /// The offset (feet) between the cuts of a split by offset.
    /// </summary>
    public class OffsetSplitSettings
    {
        public double Offset { get; set; } = 600 / 304.8;

        [XmlIgnore]
        public DocumentContainer DocHolder { get; set; }
    }
}
