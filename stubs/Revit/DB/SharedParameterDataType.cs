// Stand-in helper (no Revit counterpart): how the stand-in names specs in a shared parameter file's
// DATATYPE column and which storage type a parameter of a spec gets.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    internal static class SharedParameterDataType
    {
        private const string Integer = "autodesk.spec:spec.int64-2.0.0";
        private const string YesNo = "autodesk.spec:spec.bool-1.0.0";

        private static readonly Dictionary<string, string> FileNames = new Dictionary<string, string>
        {
            { SpecTypeId.String.Text.TypeId, "TEXT" },
            { SpecTypeId.Length.TypeId, "LENGTH" },
            { SpecTypeId.Area.TypeId, "AREA" },
            { SpecTypeId.Volume.TypeId, "VOLUME" },
            { SpecTypeId.Number.TypeId, "NUMBER" },
            { Integer, "INTEGER" },
            { YesNo, "YESNO" },
        };

        /// <summary>The DATATYPE text of a spec: the file's old name where it has one, else the spec id.</summary>
        public static string ToFile(ForgeTypeId spec) =>
            spec != null && FileNames.TryGetValue(spec.TypeId, out var name) ? name : spec?.TypeId ?? "";

        public static ForgeTypeId FromFile(string text) =>
            new ForgeTypeId(FileNames.Where(p => p.Value == text).Select(p => p.Key).FirstOrDefault() ?? text);

        /// <summary>Text is stored as a string, integers and yes/no as integers, every measured spec as a double.</summary>
        public static StorageType StorageOf(ForgeTypeId spec)
        {
            if (spec == SpecTypeId.String.Text) return StorageType.String;
            if (spec?.TypeId == Integer || spec?.TypeId == YesNo) return StorageType.Integer;
            return StorageType.Double;
        }

        /// <summary>The spec of a parameter a test adds with only a storage type.</summary>
        public static ForgeTypeId SpecOf(StorageType storageType)
        {
            switch (storageType)
            {
                case StorageType.String: return SpecTypeId.String.Text;
                case StorageType.Double: return SpecTypeId.Number;
                case StorageType.Integer: return new ForgeTypeId(Integer);
                default: return new ForgeTypeId();
            }
        }
    }
}
