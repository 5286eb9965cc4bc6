namespace AlvoNo.Revit.FramingExtensions4D.Classes.DataClasses;
/// <summary>
/// The kind of element a frame is built in.
/// </summary>
public enum FrameHostType {
    WallFrame,
    FloorFrame,
    RoofFrame
}
