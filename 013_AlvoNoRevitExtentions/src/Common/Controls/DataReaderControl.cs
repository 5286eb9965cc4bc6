using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using AlvoNo.Revit.Extentions.Common.Controls.DataReader.DataReaderForRooms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace AlvoNo.Revit.Extentions.Common.Controls;

/// <summary>
/// Reads a type table into a data table and shows it in a grid. A type table is a comma-separated
/// text file: the column names, then a line of mapping entries ("Name##BuiltInParameter") when each
/// of its cells holds "##", then one row per type. A column whose values all read as decimal
/// numbers (with a point, e.g. 50.0) holds numbers, any other text (so numbers such as 101 stay
/// text).
/// </summary>
public class DataReaderControl : UserControl
{
    public UIApplication UiApp { get; set; }
    public string InitialDirectoryPath { get; set; }
    public string InitialFilePath { get; set; }
    public string LibraryDirectory { get; set; }

    /// <summary>
    /// A word the name of an opened table must contain (its category, e.g. OST_Rooms).
    /// </summary>
    public string MustContainWord { get; set; }

    /// <summary>
    /// The parameter group new parameters of the columns go to (none: Identity Data).
    /// </summary>
    public ForgeTypeId PG_ParameterGroup { get; set; }

    public bool OnOpenOpenTemplateLibrary { get; set; }
    public bool InsertOnlyYellowFieldsToConfigure { get; set; }

    /// <summary>
    /// The kind of each column of the opened table, by column name.
    /// </summary>
    public Dictionary<string, DataReaderParameterInfo> DataReaderParameterInfo { get; private set; } = new Dictionary<string, DataReaderParameterInfo>();

    public event EventHandler FileSourceChanged;

    public DataTable dataTable = new DataTable();
    public List<string> _openFiles = new List<string>();
    public BidBrowser bidBrowser = new BidBrowser() { Name = "bidBrowser", Dock = DockStyle.Fill };
    public ToolStripMenuItem menuItemAdd = new ToolStripMenuItem() { Name = "menuItemAdd", Text = "Add" };
    public ToolStripMenuItem menuItemSave = new ToolStripMenuItem() { Name = "menuItemSave", Text = "Save" };
    public ToolStripMenuItem menuItemSaveView = new ToolStripMenuItem() { Name = "menuItemSaveView", Text = "Save view" };
    public ToolStripMenuItem menuItemOpenTemplateDirectory = new ToolStripMenuItem() { Name = "menuItemOpenTemplateDirectory", Text = "Open template directory" };

    public DataReaderControl()
    {
        menuItemAdd.Click += menuItemAdd_Click;
        MenuStrip menu = new MenuStrip();
        menu.Items.Add(menuItemAdd);
        Controls.Add(bidBrowser);
        Controls.Add(menu);
    }

    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        if (_openFiles.Count == 0)
        {
            InitializeDataTableForInitialFile();
        }
    }

    /// <summary>
    /// Opens the initial file, when it exists, and shows it.
    /// </summary>
    public void InitializeDataTableForInitialFile()
    {
        if (!string.IsNullOrEmpty(InitialFilePath) && File.Exists(InitialFilePath))
        {
            OpenFile(InitialFilePath);
        }
    }

    /// <summary>
    /// Reads the table file and shows it in place of the open one.
    /// </summary>
    public void OpenFile(string fileName)
    {
        dataTable = ReadTable(fileName);
        _openFiles = new List<string>() { fileName };
        bidBrowser.DataTable = dataTable;
        bidBrowser.dataGridView.DataSource = dataTable;
        FileSourceChanged?.Invoke(this, EventArgs.Empty);
    }

    private void menuItemAdd_Click(object sender, EventArgs e)
    {
        using (OpenFileDialog dialog = new OpenFileDialog() { Filter = "*.txt|*.txt", InitialDirectory = InitialDirectoryPath ?? LibraryDirectory })
        {
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                OpenFile(dialog.FileName);
            }
        }
    }

    private DataTable ReadTable(string fileName)
    {
        string[] lines = File.ReadAllLines(fileName, Encoding.Default).Where(l => l.Trim().Length > 0).ToArray();
        DataTable table = new DataTable(Path.GetFileNameWithoutExtension(fileName));
        if (lines.Length == 0)
        {
            return table;
        }
        string[] names = lines[0].Split(',').Select(n => n.Trim()).ToArray();
        int first = lines.Length > 1 && lines[1].Split(',').All(c => c.Contains("##")) ? 2 : 1;
        List<string[]> rows = lines.Skip(first).Select(l => l.Split(',').Select(c => c.Trim()).ToArray()).ToList();
        DataReaderParameterInfo = new Dictionary<string, DataReaderParameterInfo>();
        for (int i = 0; i < names.Length; i++)
        {
            bool numeric = rows.Count > 0 && rows.Any(r => i < r.Length && r[i].Contains("."))
                && rows.All(r => i >= r.Length || r[i].Length == 0 || double.TryParse(r[i], NumberStyles.Float, CultureInfo.InvariantCulture, out _));
            table.Columns.Add(names[i], numeric ? typeof(double) : typeof(string));
            DataReaderParameterInfo[names[i]] = new DataReaderParameterInfo() { parameterType = numeric ? SpecTypeId.Number : SpecTypeId.String.Text };
        }
        foreach (string[] cells in rows)
        {
            DataRow row = table.NewRow();
            for (int i = 0; i < names.Length && i < cells.Length; i++)
            {
                if (cells[i].Length > 0)
                {
                    row[i] = table.Columns[i].DataType == typeof(double) ? (object)double.Parse(cells[i], CultureInfo.InvariantCulture) : cells[i];
                }
            }
            table.Rows.Add(row);
        }
        return table;
    }
}
