// Stand-in for Revit's Autodesk.Revit.DB.UnitTypeId: the units the add-ins name. The *Id constants
// are the stand-in's own, for switching on a unit's TypeId.
namespace Autodesk.Revit.DB
{
    public static class UnitTypeId
    {
        public const string MillimetersId = "autodesk.unit.unit:millimeters-1.0.1";
        public const string MetersId = "autodesk.unit.unit:meters-1.0.1";
        public const string SquareMetersId = "autodesk.unit.unit:squareMeters-1.0.1";
        public const string CubicMetersId = "autodesk.unit.unit:cubicMeters-1.0.1";
        public const string LitersPerSecondId = "autodesk.unit.unit:litersPerSecond-1.0.1";

        public static ForgeTypeId Millimeters => new ForgeTypeId(MillimetersId);
        public static ForgeTypeId Meters => new ForgeTypeId(MetersId);
        public static ForgeTypeId SquareMeters => new ForgeTypeId(SquareMetersId);
        public static ForgeTypeId CubicMeters => new ForgeTypeId(CubicMetersId);
        public static ForgeTypeId LitersPerSecond => new ForgeTypeId(LitersPerSecondId);
    }
}
