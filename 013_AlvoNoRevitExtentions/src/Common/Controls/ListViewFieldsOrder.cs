/*
 * Keeps a list view item together with its current and default positions and checked state,
 * translates three group names through Localization, and sorts item records by their default
 * position so an original order can be rebuilt.
 */
using Ac.Mui;
using System.Collections.Generic;
using System.Windows.Forms;


namespace AlvoNo.Revit.Extentions.Common.Controls
{
    public class ListViewFieldsOrderListClass
    {
        public ListViewItem clone;
        public int currentIndex;
        public int defaultIndex;
        public bool check;

        public ListViewFieldsOrderListClass(ListViewItem clone, int currentIndex, int defaultIndex, bool check)
        {
            this.clone = clone;
            this.currentIndex = currentIndex;
            this.defaultIndex = defaultIndex;
            this.check = check;
        }
    }
    public class ListViewFieldsTranslation
    {
        public static string TranslateGroupField(string value)
        {
            // For the "en" language no lookup is made and any value comes back as is.
            if (Localization.Language == "en")
                return value;
            // Matches are exact and case-sensitive, so any other text falls through unchanged.
            if (value == "Identity Data")
                return Localization.GetString("labelIdentityData", "Identity Data.");
            if (value == "Other")
                return Localization.GetString("labelOther", "Other.");
            if (value == "Graphics")
                return Localization.GetString("labelGraphics", "Graphics.");
            return value;
        }
    }
    public class ListViewItemSorterForDefaultIndexes : IComparer<ListViewFieldsOrderListClass>
    {
        public int Compare(ListViewFieldsOrderListClass index1, ListViewFieldsOrderListClass index2)
        {
            // Sorts ascending by default position, so records with default indexes 3 and 1 end up
            // ordered 1 then 3.
            return index1.defaultIndex.CompareTo(index2.defaultIndex);
        }
    }
}
