using AlvoNo.Wpf.Styles;

namespace AlvoNo.Wpf.Controls;

/// <summary>
/// The legend entries every element browser shows for the kinds of its columns.
/// </summary>
public static class GlobalColorValues
{
    public static ColorValue ColorValue_GroupingParameter()
    {
        return new ColorValue(SharedResourcesExtensions.GetColor(ThemeResourceKey.TableGreenMarkColor), Ac.Mui.Localization.GetString("labelGroupedByParameter", "Grouped by parameter"), "");
    }

    public static ColorValue ColorValue_InstanceParameter()
    {
        return new ColorValue(System.Drawing.Color.White, Ac.Mui.Localization.GetString("labelInstanceParameter", "Instance Parameter"), "");
    }

    public static ColorValue ColorValue_TypeParameter()
    {
        return new ColorValue(SharedResourcesExtensions.GetColor(ThemeResourceKey.ControlElementContainer_BackColorOnlyReadByParameter), Ac.Mui.Localization.GetString("labelTypeParameter", "Type Parameter"), "");
    }
}
