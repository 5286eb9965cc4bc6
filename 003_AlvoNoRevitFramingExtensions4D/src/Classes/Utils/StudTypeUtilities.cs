using AlvoNo.Revit.FramingExtensions4D.Classes.DataClasses;
using AlvoNo.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig;
using Autodesk.Revit.DB.Structure;

namespace AlvoNo.Revit.FramingExtensions4D.Classes.Utils;
public static class StudTypeUtilities {
    /// <summary>
    /// The caption of a stud type, its description or name.
    /// </summary>
    public static string GetEnumName(StudType studType, Config.ConfigurationType configurationType, StructuralMaterialType materialType, string tabTag) {
        return EnumHellper.GetDescription(studType);
    }
}
