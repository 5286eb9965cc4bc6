namespace AlvoNo.Revit.FramingExtensions4D.Classes.Library;
/// <summary>
/// One item of a multi-select list with its selected state and its caption.
/// </summary>
public class MultiSelectItemModel<T> {
    public MultiSelectItemModel() { }
    public MultiSelectItemModel(bool isSelected, string displayName, T item) {
        IsSelected = isSelected;
        _displayName = displayName;
        Item = item;
    }
    private string _displayName;
    public bool IsSelected { get; set; }
    public T Item { get; set; }
    public virtual string DisplayName => _displayName;
}
