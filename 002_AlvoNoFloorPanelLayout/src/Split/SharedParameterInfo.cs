/*
 * Holds the names of the width and length shared parameters, copied as they are from the panel
 * settings.
 */
using AlvoNo.ElementUtils;
using AlvoNo.SplitExtentions.Persistance;

namespace AlvoNo.FloorPanelLayout.Split
{
    public class SharedParameterInfo
    {
        public string WidthName { get; set; }
        public string LengthName { get; set; }

        /// <summary>
        /// No null check is made on settings.
        /// </summary>
        internal static SharedParameterInfo GetSharedParameterInfoBySettings(PanelSettings settings)
        {
            return new SharedParameterInfo
            {
                WidthName = settings.SharedParameterWidthName,
                LengthName = settings.SharedParameterLengthName
            };
        }
    }
}
