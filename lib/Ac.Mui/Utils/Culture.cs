using System.Globalization;
using System.Threading;

namespace Ac.Mui.Utils
{
    public static class Culture
    {
        /// <summary>
        /// The culture of the thread when this class was first used: the user's own settings, before
        /// any add-in changed them.
        /// </summary>
        private static readonly CultureInfo _originalCulture = Thread.CurrentThread.CurrentCulture;
        private static readonly CultureInfo _originalUICulture = Thread.CurrentThread.CurrentUICulture;

        /// <summary>
        /// Gives the thread back the user's own culture.
        /// </summary>
        public static void ResetCurrentCultureToOriginal()
        {
            Thread.CurrentThread.CurrentCulture = _originalCulture;
            Thread.CurrentThread.CurrentUICulture = _originalUICulture;
        }

        /// <summary>
        /// Keeps the thread's culture but makes it read and write numbers with '.' as the decimal
        /// separator and ',' as the group separator.
        /// </summary>
        public static void SetEnglishDecimalNumberFormat()
        {
            var culture = (CultureInfo)Thread.CurrentThread.CurrentCulture.Clone();
            culture.NumberFormat.NumberDecimalSeparator = ".";
            culture.NumberFormat.NumberGroupSeparator = ",";
            Thread.CurrentThread.CurrentCulture = culture;
        }
    }
}
