// Stand-in for Revit's Autodesk.Revit.DB.LocationCurve: the location of a line-based element.
namespace Autodesk.Revit.DB
{
    public class LocationCurve : Location
    {
        public LocationCurve(Curve curve) { Curve = curve; }

        public Curve Curve { get; set; }
    }
}
