/*
 * Passes string lookups and control-text setting on to Ac.Mui.Localization.
 */
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace AlvoNo.SmartBrowser.Mui
{
    public static class SmartBrowserMui
    {
        /// <summary>
        /// Without this, inlining into a caller from another assembly would make
        /// GetExecutingAssembly return that caller's assembly, so strings would be looked up there
        /// instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetString(string mlCode, string defaultValue = "")
        {
            return Ac.Mui.Localization.GetString(Assembly.GetExecutingAssembly(), mlCode, defaultValue);
        }

        public static void SetControlsText(Control container)
        {
            Ac.Mui.Localization.SetControlsText(container);
        }
    }
}
