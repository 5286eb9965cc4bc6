// Stand-in for Revit's Autodesk.Revit.DB.ForgeTypeId: the identifier of a unit or spec.
namespace Autodesk.Revit.DB
{
    public class ForgeTypeId
    {
        public ForgeTypeId(string typeId) { TypeId = typeId; }

        public string TypeId { get; }
    }
}
