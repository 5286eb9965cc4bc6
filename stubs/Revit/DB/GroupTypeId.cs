// Stand-in for Revit's Autodesk.Revit.DB.GroupTypeId: the parameter groups the add-ins name.
namespace Autodesk.Revit.DB
{
    public static class GroupTypeId
    {
        public static ForgeTypeId IdentityData => new ForgeTypeId("autodesk.parameter.group:identityData-1.0.0");
        public static ForgeTypeId MechanicalAirflow => new ForgeTypeId("autodesk.parameter.group:mechanicalAirflow-1.0.0");

        public static ForgeTypeId Geometry => new ForgeTypeId("autodesk.parameter.group:geometry-1.0.0");
        public static ForgeTypeId Constraints => new ForgeTypeId("autodesk.parameter.group:constraints-1.0.0");
    }
}
