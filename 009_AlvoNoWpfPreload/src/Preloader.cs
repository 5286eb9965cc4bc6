/*
 * Creates and discards one instance of each listed type, so each type's assembly gets loaded and
 * any static constructor runs before Load returns.
 */
using AlvoNo.Wpf.Controls;
using AlvoNo.Wpf.Extensions;
using AlvoNo.Wpf.Styles;

namespace AlvoNo.Wpf.Preload;

public static class Preloader
{
    public static void Load()
    {
        // Namespace prefixes are needed because the Extensions and Styles namespaces both define
        // WpfStylesPreload.
        new Extensions.WpfStylesPreload();
        new Styles.WpfStylesPreload();
        new Controls.Preload();
        new Common.Preload();
        new Ac.WpfControls.IntegerUpDown();
        new TreeListViewControl.TreeListViewCustom.TextChangedBehavior();
        new HelpWindow.ToolTipModlessWindow.HelpItem();
        new Microsoft.Xaml.Behaviors.Media.PlaySoundAction();
    }
}
