using System;
using AlvoNo.Utilities;

namespace AlvoNo.Revit.FramingExtensions4D.Classes.Utils;
public static class EnumHellper {
    /// <summary>
    /// The value's [Description], or its name when it has none.
    /// </summary>
    public static string GetDescription(Enum value) {
        return value.GetDescription();
    }
}
