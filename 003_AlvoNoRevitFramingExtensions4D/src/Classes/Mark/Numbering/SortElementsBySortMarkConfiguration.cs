/*
 * Holds a list of selectable DisplayModel entries, each wrapped with a selected flag so that a
 * multi-select list can show and track it.
 */
using System.Collections.Generic;
using AlvoNo.Common.Model;
using AlvoNo.Revit.FramingExtensions4D.Classes.Library;

namespace AlvoNo.Revit.FramingExtensions4D.Classes.Mark.Numbering;
public class SortElementsBySortMarkConfiguration {
    public List<PersistableConfigurationSelectItemModel> Items { get; set; } = [];
}
public class PersistableConfigurationSelectItemModel : MultiSelectItemModel<DisplayModel> {
    public PersistableConfigurationSelectItemModel() { }
    /// <summary>
    /// The shown text is the wrapped model's Name, unlike the sort item class, whose text comes
    /// from an enum description.
    /// </summary>
    public override string DisplayName => Item.Name;
    public PersistableConfigurationSelectItemModel(DisplayModel item, bool isSelected)
        : base(isSelected, string.Empty, item) { }
}
