// Stand-in for Revit's Autodesk.Revit.DB.SpecTypeId: identifiers of parameter specs.
namespace Autodesk.Revit.DB
{
    public static class SpecTypeId
    {
        public static ForgeTypeId Length => new ForgeTypeId("autodesk.spec.aec:length-2.0.0");
    }
}
