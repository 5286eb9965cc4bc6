// Stand-in for Revit's Autodesk.Revit.DB.DefinitionFile: a shared parameter file, a tab-separated
// text file ("*META", "*GROUP" and "*PARAM" header lines naming the columns of the META, GROUP
// and PARAM lines below them), read when opened and written in full after every change.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace Autodesk.Revit.DB
{
    public class DefinitionFile
    {
        internal DefinitionFile(string filename)
        {
            Filename = filename;
            Groups = new DefinitionGroups(this);
            Read();
        }

        public string Filename { get; }
        public DefinitionGroups Groups { get; }

        private void Read()
        {
            var columns = new Dictionary<string, string[]>();
            var groups = new Dictionary<string, DefinitionGroup>();
            foreach (var line in File.ReadAllLines(Filename))
            {
                if (line.Length == 0 || line.StartsWith("#"))
                    continue;
                var cells = line.Split('\t');
                if (cells[0].StartsWith("*"))
                {
                    columns[cells[0].Substring(1)] = cells;
                    continue;
                }
                if (!columns.TryGetValue(cells[0], out var names))
                    throw new FormatException("Not a shared parameter file: " + Filename);
                string Cell(string name)
                {
                    int i = Array.IndexOf(names, name);
                    return i > 0 && i < cells.Length ? cells[i] : "";
                }
                if (cells[0] == "GROUP")
                    groups[Cell("ID")] = Groups.Add(int.Parse(Cell("ID"), CultureInfo.InvariantCulture), Cell("NAME"));
                else if (cells[0] == "PARAM" && groups.TryGetValue(Cell("GROUP"), out var group))
                    group.Definitions.Add(Cell("NAME"), Guid.Parse(Cell("GUID")), SharedParameterDataType.FromFile(Cell("DATATYPE")), Cell("VISIBLE") != "0");
            }
        }

        internal void Save()
        {
            var text = new StringBuilder();
            text.AppendLine("# This is a Revit shared parameter file.");
            text.AppendLine("# Do not edit manually.");
            text.AppendLine("*META\tVERSION\tMINVERSION");
            text.AppendLine("META\t2\t1");
            text.AppendLine("*GROUP\tID\tNAME");
            foreach (var group in Groups)
                text.AppendLine("GROUP\t" + group.Id + "\t" + group.Name);
            text.AppendLine("*PARAM\tGUID\tNAME\tDATATYPE\tDATACATEGORY\tGROUP\tVISIBLE\tDESCRIPTION\tUSERMODIFIABLE\tHIDEWHENNOVALUE");
            foreach (var group in Groups)
                foreach (var definition in group.Definitions.Cast<ExternalDefinition>())
                    text.AppendLine("PARAM\t" + definition.GUID.ToString("D") + "\t" + definition.Name + "\t" + SharedParameterDataType.ToFile(definition.GetDataType())
                        + "\t\t" + group.Id + "\t" + (definition.Visible ? "1" : "0") + "\t\t1\t0");
            File.WriteAllText(Filename, text.ToString(), Encoding.Unicode);
        }
    }
}
