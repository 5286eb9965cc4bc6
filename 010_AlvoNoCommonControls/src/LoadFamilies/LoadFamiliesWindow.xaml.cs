using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using AlvoNo.HelpWindow.ToolTipModlessWindow;
using AlvoNo.Wpf.Preload;
using MessageBox = System.Windows.MessageBox;
using Point = System.Windows.Point;

namespace AlvoNo.CommonControls.LoadFamilies;

public partial class LoadFamiliesWindow : HelpWindowBase
{
    public LoadFamiliesWindow()
    {
        Preloader.Load();
        InitializeComponent();
    }

    private void TreeConfigMainWindow_OnLocationChanged(object sender, System.EventArgs e)
    {
        DockOwnedWindows();
    }

    private void TreeConfigMainWindow_OnSizeChanged(object sender, SizeChangedEventArgs e)
    {
        DockOwnedWindows();
    }

    /// <summary>
    /// The modeless windows this window owns (its help tool-tip window) stay at its top-right corner
    /// while it moves or resizes.
    /// </summary>
    private void DockOwnedWindows()
    {
        var topRight = new Point(Left + ActualWidth, Top);
        foreach (Window window in OwnedWindows)
        {
            window.Left = topRight.X;
            window.Top = topRight.Y;
        }
    }
}

/// <summary>
/// One offered item with two exclusive choices, local or web load. Both may be false, but never
/// both true.
/// </summary>
public class SelectItemModel<T> : INotifyPropertyChanged
{
    private T _item;

    public SelectItemModel()
    {
    }

    /// <summary>
    /// If both flags are true, the web flag is set last and wins.
    /// </summary>
    public SelectItemModel(T item, bool isSelectedLoad, bool isSelectedWebLoad)
    {
        IsSelectedLoad = isSelectedLoad;
        IsSelectedWebLoad = isSelectedWebLoad;
        Item = item;
    }

    private bool _isSelectedLoad;

    public bool IsSelectedLoad
    {
        get => _isSelectedLoad;
        set
        {
            // The other flag is cleared through its field, which avoids a setter call. Both names
            // are raised so both bound checkboxes refresh.
            if (value)
            {
                _isSelectedLoad = value;
                _isSelectedWebLoad = false;
            }
            else
            {
                _isSelectedLoad = value;
            }

            OnPropertyChanged(nameof(IsSelectedLoad));
            OnPropertyChanged(nameof(IsSelectedWebLoad));
        }
    }

    private bool _isSelectedWebLoad;

    public bool IsSelectedWebLoad
    {
        get => _isSelectedWebLoad;
        set
        {
            if (value)
            {
                _isSelectedLoad = false;
                _isSelectedWebLoad = value;
            }
            else
            {
                _isSelectedWebLoad = value;
            }

            OnPropertyChanged(nameof(IsSelectedLoad));
            OnPropertyChanged(nameof(IsSelectedWebLoad));
        }
    }

    public T Item
    {
        get { return _item; }
        set { _item = value; }
    }

    public event PropertyChangedEventHandler? PropertyChanged;

    public void OnPropertyChanged(string name)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
    }
}
