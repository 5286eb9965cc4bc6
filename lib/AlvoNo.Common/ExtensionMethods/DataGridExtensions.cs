using System;
using System.Windows.Controls;
using System.Windows.Input;

namespace AlvoNo.Common.ExtensionMethods;

public static class DataGridExtensions
{
    /// <summary>
    /// A letter or digit key selects the next row, after the selected one and wrapping round, whose
    /// text in the current (else the first) column starts with that character; other keys do
    /// nothing.
    /// </summary>
    public static void SelectRowByKeyPress(this DataGrid dataGrid, Key key)
    {
        string typed = KeyText(key);
        int count = dataGrid.Items.Count;
        if (typed == null || count == 0 || dataGrid.Columns.Count == 0)
            return;
        var column = dataGrid.CurrentColumn ?? dataGrid.Columns[0];
        for (int i = 1; i <= count; i++)
        {
            var item = dataGrid.Items[(dataGrid.SelectedIndex + i) % count];
            if (CellText(item, column.SortMemberPath).StartsWith(typed, StringComparison.OrdinalIgnoreCase))
            {
                dataGrid.SelectedItem = item;
                dataGrid.ScrollIntoView(item);
                return;
            }
        }
    }

    private static string KeyText(Key key)
    {
        if (key >= Key.A && key <= Key.Z)
            return ((char)('A' + (key - Key.A))).ToString();
        if (key >= Key.D0 && key <= Key.D9)
            return ((char)('0' + (key - Key.D0))).ToString();
        if (key >= Key.NumPad0 && key <= Key.NumPad9)
            return ((char)('0' + (key - Key.NumPad0))).ToString();
        return null;
    }

    /// <summary>
    /// The item's value at the column's property path ("Name", "Type.Name"); the item itself when the
    /// column has no path.
    /// </summary>
    private static string CellText(object item, string path)
    {
        object value = item;
        if (!string.IsNullOrEmpty(path))
            foreach (var part in path.Split('.'))
                value = value?.GetType().GetProperty(part)?.GetValue(value);
        return value?.ToString() ?? string.Empty;
    }
}
