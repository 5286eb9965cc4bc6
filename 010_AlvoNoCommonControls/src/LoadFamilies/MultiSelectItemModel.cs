namespace AlvoNo.CommonControls.LoadFamilies;

/// <summary>
/// One offered item of a multi-select list (MultiSelectItemsWithColumnCaptions.Items); 010 uses no
/// member of it.
/// </summary>
public class MultiSelectItemModel<T>
{
}
