using System;
using System.ComponentModel;
using System.Reflection;

namespace AlvoNo.Revit.FramingExtensions4D.Classes.Utils;
public static class EnumHellper {
    /// <summary>
    /// The value's [Description], or its name when it has none.
    /// </summary>
    public static string GetDescription(Enum value) {
        var field = value.GetType().GetField(value.ToString());
        var attribute = field?.GetCustomAttribute<DescriptionAttribute>();
        return attribute?.Description ?? value.ToString();
    }
}
