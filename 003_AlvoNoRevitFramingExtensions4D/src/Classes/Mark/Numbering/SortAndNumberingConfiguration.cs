/*
 * Holds the ordered list of sort-and-numbering items and can move the SortStrConnectionsByMark
 * entry to the end of it.
 */
using System.Collections.Generic;

namespace AlvoNo.Revit.FramingExtensions4D.Classes.Mark.Numbering;
public class SortAndNumberingConfiguration {
    public List<MultiSelectSortNumberItemModel> Items { get; set; } = [];
    public void FixItemsSort() {
        if (Items == null)
            return;
        // Null entries are skipped by the null-conditional check, and only the first match moves.
        // Example: [A, S, B] becomes [A, B, S], while a list that lacks S or already ends with it
        // stays unchanged.
        int index = Items.FindIndex(x => x?.Item == SortAndNumberingType.SortStrConnectionsByMark);
        if (index != -1 && index != Items.Count - 1) {
            MultiSelectSortNumberItemModel item = Items[index];
            Items.RemoveAt(index);
            Items.Add(item);
        }
    }
}
