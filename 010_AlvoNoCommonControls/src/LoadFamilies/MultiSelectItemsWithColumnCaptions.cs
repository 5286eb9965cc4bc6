using AlvoNo.Revit.FramingExtensions4D.Classes.Library;
using System.Collections.Generic;
using System.ComponentModel;
using AlvoNo.Wpf.Extensions.Base;

namespace AlvoNo.CommonControls.LoadFamilies;

public class MultiSelectItemsWithColumnCaptions<T> : BindableBase
{
    public string? SelectColumnCaption { get; set; }
    public string? SelectWebColumnCaption { get; set;  }
    public string? DisplayColumnCaption { get; set;  }
    
    private List<MultiSelectItemModel<T>?> _items = new();

    /// <summary>
    /// Only replacing the whole list raises a change. Adding or removing entries in place does not
    /// notify the grid.
    /// </summary>
    public List<MultiSelectItemModel<T>?>? Items
    {
        get => _items;
        
        set
        {
            _items = value;
            OnPropertyChanged("Items");
        }
    }
}
