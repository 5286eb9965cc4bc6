// Stand-in for Revit's Autodesk.Revit.DB.LocationCurve: an element placed along a curve (a wall's or beam's line).
namespace Autodesk.Revit.DB
{
    public class LocationCurve : Location
    {
        public LocationCurve(Curve curve) { Curve = curve; }

        public Curve Curve { get; set; }
    }
}
