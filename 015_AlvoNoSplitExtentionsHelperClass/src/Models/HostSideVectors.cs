using SXYZ = AlvoNo.Revit.Extentions.Serialization.XYZ;

namespace AlvoNo.SplitExtentions.Models
{
    /// <summary>
    /// The directions a side was split along: left to right (LRV), bottom to top (BTV) and its normal (NV).
    /// </summary>
    public class HostSideVectors
    {
        public SXYZ LRV { get; set; }

        public SXYZ BTV { get; set; }

        public SXYZ NV { get; set; }
    }
}
