// Stand-in for Revit's Autodesk.Revit.DB.SpecTypeId: the specs (kinds of value) the add-ins name.
// The *Id constants are the stand-in's own, for switching on a spec's TypeId.
namespace Autodesk.Revit.DB
{
    public static class SpecTypeId
    {
        public const string LengthId = "autodesk.spec.aec:length-2.0.0";
        public const string AreaId = "autodesk.spec.aec:area-2.0.0";
        public const string VolumeId = "autodesk.spec.aec:volume-2.0.0";
        public const string AirFlowId = "autodesk.spec.aec.hvac:airFlow-2.0.0";
        public const string StringTextId = "autodesk.spec:spec.string-2.0.0";
        public const string NumberId = "autodesk.spec.aec:number-2.0.0";

        public static ForgeTypeId Length => new ForgeTypeId(LengthId);
        public static ForgeTypeId Area => new ForgeTypeId(AreaId);
        public static ForgeTypeId Volume => new ForgeTypeId(VolumeId);
        public static ForgeTypeId AirFlow => new ForgeTypeId(AirFlowId);
        public static ForgeTypeId Number => new ForgeTypeId(NumberId);

        public static class String
        {
            public static ForgeTypeId Text => new ForgeTypeId(StringTextId);
        }
    }
}
