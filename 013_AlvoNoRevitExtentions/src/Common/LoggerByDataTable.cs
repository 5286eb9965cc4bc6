using System.Data;
using System.Windows.Forms;

namespace AlvoNo.Revit.Extentions.Common;

/// <summary>
/// A log of messages collected during a command and shown at its end.
/// </summary>
public static class LoggerByDataTable
{
    /// <summary>
    /// The messages of the current log, one per row.
    /// </summary>
    public static DataTable Table { get; private set; } = NewTable();

    public static void Init(bool showTime, bool showType, bool append)
    {
        if (!append)
        {
            Table = NewTable();
        }
    }

    public static void WriteLine(string message)
    {
        Table.Rows.Add(message);
    }

    /// <summary>
    /// Shows the messages, when there are any (only non-empty logs with onlyIfNotEmpty).
    /// </summary>
    public static void Show(bool onlyIfNotEmpty)
    {
        if (onlyIfNotEmpty && Table.Rows.Count == 0)
        {
            return;
        }
        string text = string.Join("\n", System.Linq.Enumerable.Select(System.Linq.Enumerable.Cast<DataRow>(Table.Rows), r => (string)r[0]));
        MessageBox.Show(text);
    }

    public static void Dispose()
    {
        Table = NewTable();
    }

    private static DataTable NewTable()
    {
        DataTable table = new DataTable("Log");
        table.Columns.Add("Message", typeof(string));
        return table;
    }
}
