using AlvoNo.Revit.FramingExtensions4D.Classes.DataClasses;

namespace AlvoNo.Revit.FramingExtensions4D.Classes.Utils;
/// <summary>
/// The state of the running framing tool.
/// </summary>
public static class GLOBAL_STATE {
    public static FrameHostType FrameHost { get; set; } = FrameHostType.WallFrame;
    public static bool ConcreteTool { get; set; }
    /// <summary>
    /// The host's name without "Frame", e.g. "Wall".
    /// </summary>
    public static string GetFrameHostString() {
        return FrameHost.ToString().Replace("Frame", "");
    }
    public static bool IsRoof() {
        return FrameHost == FrameHostType.RoofFrame;
    }
    public static bool IsConcreteTool() {
        return ConcreteTool;
    }
}
