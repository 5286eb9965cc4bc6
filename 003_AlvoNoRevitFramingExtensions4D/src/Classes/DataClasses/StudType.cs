namespace AlvoNo.Revit.FramingExtensions4D.Classes.DataClasses;
/// <summary>
/// The role of a framing member.
/// </summary>
public enum StudType {
    INVALID,
    TopStud,
    BottomStud,
    VerticalStud,
    NoggingStud,
    KingStud,
    SillStud,
    TrimmerStud,
    TopTrimmerStud,
    BottomCripleStud,
    TopCrippleStud,
    BottomTrimmerStud,
    HeaderStud,
    TopSupportHeaderStud,
    WallEndFEnd
}
