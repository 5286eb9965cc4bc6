using Autodesk.Revit.DB;

namespace AlvoNo.Revit.Extentions.Utilities;

/// <summary>
/// The document's area and volume settings.
/// </summary>
public static class AreaVolumeSettingsUtils
{
    /// <summary>
    /// Where the boundaries of rooms (or spaces, areas) are taken: the document's setting.
    /// </summary>
    public static SpatialElementBoundaryLocation GetSpatialElementBoundaryLocation(Document document, SpatialElementType type)
    {
        return document.SpatialElementBoundaryLocation;
    }
}
