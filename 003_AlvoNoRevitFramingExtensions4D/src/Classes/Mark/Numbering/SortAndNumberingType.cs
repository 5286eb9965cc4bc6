namespace AlvoNo.Revit.FramingExtensions4D.Classes.Mark.Numbering;
/// <summary>
/// A step of sorting and numbering.
/// </summary>
public enum SortAndNumberingType {
    SortStrConnectionsByMark
}
