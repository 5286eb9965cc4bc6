using AlvoNo.Revit.FramingExtensions4D.Forms.RP;

namespace AlvoNo.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.ViewModel.Noggings
{
    /// <summary>
    /// The tab of one nogging row; rows after the first are numbered.
    /// </summary>
    public class NoggingInfoVM : IRuleParameterExtendedProvider
    {
        private static readonly string[] RomanNumbers = { "I", "II", "III", "IV", "V", "VI", "VII", "VIII", "IX", "X" };

        public string TAG { get; set; }

        public string GroupName { get; set; }

        public StudType StudsType { get; set; }

        public string DisplayName { get; set; }

        /// <summary>
        /// Zero-based position of the row.
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// Nothing for the first row (index 0), else a space and the row's Roman number: 1 gives
        /// " II". Past X the Arabic number is used.
        /// </summary>
        public static string GetRomanNumberFromIndexSkipFirst(int index)
        {
            if (index <= 0)
            {
                return string.Empty;
            }
            return " " + (index < RomanNumbers.Length ? RomanNumbers[index] : (index + 1).ToString());
        }
    }
}
