using System.Drawing;
using AlvoNo.Wpf.Styles;

namespace AlvoNo.Wpf.Controls;

/// <summary>
/// The theme's colours for the Windows Forms grids.
/// </summary>
public static class SharedResourcesExtensions
{
    public static Color GetColor(ThemeResourceKey key)
    {
        switch (key)
        {
            case ThemeResourceKey.ControlElementContainer_BackColorOnlyReadByParameter:
                return Color.Gainsboro;
            case ThemeResourceKey.ControlElementContainer_BackColorOnlyReadModifyFloorParamNoRoom:
            case ThemeResourceKey.TableOrangeMarkColor:
                return Color.NavajoWhite;
            case ThemeResourceKey.ControlElementContainer_BackColorOnlyReadModifyFloorParamDiffersFromRoom:
            case ThemeResourceKey.TableRedMarkColor:
                return Color.MistyRose;
            case ThemeResourceKey.ControlElementContainer_BackColorOnlyReadPlaceFloorParamEqualsRoom:
            case ThemeResourceKey.TableGreenMarkColor:
                return Color.Honeydew;
            default:
                return Color.White;
        }
    }
}
