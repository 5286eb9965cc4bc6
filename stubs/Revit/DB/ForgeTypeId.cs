// Stand-in for Revit's Autodesk.Revit.DB.ForgeTypeId: an identifier of a spec, unit or group.
namespace Autodesk.Revit.DB
{
    public class ForgeTypeId
    {
        public ForgeTypeId(string typeId) { TypeId = typeId; }

        public string TypeId { get; }

        public override bool Equals(object obj) => obj is ForgeTypeId other && other.TypeId == TypeId;
        public override int GetHashCode() => TypeId?.GetHashCode() ?? 0;
    }
}
