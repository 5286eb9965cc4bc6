/*
 * Wraps one SortAndNumberingType value as a selectable list item whose shown text is that enum
 * value's description, read through EnumHellper.
 */
using AlvoNo.Revit.FramingExtensions4D.Classes.Library;
using AlvoNo.Revit.FramingExtensions4D.Classes.Utils;

namespace AlvoNo.Revit.FramingExtensions4D.Classes.Mark.Numbering;
public class MultiSelectSortNumberItemModel : MultiSelectItemModel<SortAndNumberingType> {
    public MultiSelectSortNumberItemModel() { }
    /// <summary>
    /// GetPostfix returns an empty string for every value, so the shown text equals the description
    /// alone.
    /// </summary>
    public override string DisplayName => EnumHellper.GetDescription(Item) + GetPostfix(Item);
    private string GetPostfix(SortAndNumberingType item) {
        return string.Empty;
    }

    public MultiSelectSortNumberItemModel(SortAndNumberingType item, bool isSelected)
        : base(isSelected, string.Empty, item) { }
}
