namespace AlvoNo.Revit.FramingExtensions4D.Forms.SmartDetails.Model;

/// <summary>
/// Which detailing tool runs: framing details or MEP hangers.
/// </summary>
public enum SmartDetailsToolType
{
    SmartDetails,
    MepHanges
}
