/*
 * Keeps an ordered list of rule parameters and reads their text values by Revit parameter id or by
 * name, converting them to double, int or bool. When nothing matches or conversion fails, it
 * returns a default, null or false. ToDataTable copies the list into a table for editing in a
 * grid, and Refresh writes the edited Value cells back into the matching parameters. Serialize and
 * Init store and restore the whole set as an XML file named after a serialization name, and Init
 * rebuilds each parameter's Type from its stored string.
 */
using AlvoNo.Utilities.AppDomainUtils;
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace AlvoNo.Revit.RAS.Classes.Area
{
    public class RuleParameterSet
    {
        public List<RuleParameter> RuleParameters;
        /// <summary>
        /// Layout widths saved with the set; nothing in this class reads them.
        /// </summary>
        public int CaptionWidth;
        public int ValueWidth;
        public string SerializationName;

        public RuleParameterSet() { }
        /// <summary>
        /// Joins every parameter as Caption=Value; in list order, e.g. captions Width and Height
        /// with values 2.5 and 3 give "Width=2.5;Height=3;".
        /// </summary>
        public override string ToString()
        {
            string strResult = "";

            foreach (var item in RuleParameters)
            {
                strResult += item.Caption + "=" + item.ValueString + ";";
            }

            return strResult;
        }

        public double GetValueDouble(BuiltInParameter id, double defauldValue = 0)
        {
            double value = defauldValue;

            try
            {
                foreach (var item in this.RuleParameters)
                {
                    if (item.Id == id)
                    {
                        value = Convert.ToDouble(item.ValueString);
                        return value;
                    }
                }
            }
            catch (Exception)
            { }

            return value;
        }
        
        /// <summary>
        /// Same lookup and fallbacks as the id form, matched by exact, case-sensitive Name.
        /// </summary>
        public double GetValueDouble(string name, double defauldValue = 0)
        {
            double value = defauldValue;

            try
            {
                foreach (var item in this.RuleParameters)
                {
                    if (item.Name == name)
                    {
                        value = Convert.ToDouble(item.ValueString);
                        return value;
                    }
                }
            }
            catch (Exception)
            { }

            return value;
        }

        /// <summary>
        /// Unlike the double form, the loop does not stop at a match, so the last parameter with
        /// this id wins. A failed conversion ends the search and keeps the value held so far. The
        /// default is truncated, e.g. 2.9 becomes 2.
        /// </summary>
        public int GetValueInteger(BuiltInParameter id, double defauldValue = 0)
        {
            int intResult = (int)defauldValue;

            try
            {
                foreach (var item in this.RuleParameters)
                {
                    if (item.Id == id)
                    {
                        intResult = Convert.ToInt32(item.ValueString);
                    }
                }
            }
            catch (Exception)
            { }

            return intResult;
        }

        /// <summary>
        /// Returns the first matching ValueString as it is, or null when no parameter has this id.
        /// </summary>
        public string GetValueString(BuiltInParameter Id)
        {
            try
            {
                foreach (var item in this.RuleParameters)
                {
                    if (item.Id == Id)
                    {
                        return item.ValueString;
                    }
                }
            }
            catch (Exception)
            { }

            return null;
        }
        
        /// <summary>
        /// Returns the first ValueString whose Name matches exactly, or null when none does.
        /// </summary>
        public string GetValueString(string name)
        {
            try
            {
                foreach (var item in this.RuleParameters)
                {
                    if (item.Name == name)
                    {
                        return item.ValueString;
                    }
                }
            }
            catch (Exception)
            { }

            return null;
        }

        /// <summary>
        /// The last match wins. Convert.ToBoolean accepts only "True" or "False" in any letter
        /// case; other text throws, and the value found so far is returned.
        /// </summary>
        public bool GetValueBoolean(BuiltInParameter Id)
        {
            bool booResult = false;

            try
            {
                foreach (var item in this.RuleParameters)
                {
                    if (item.Id == Id)
                    {
                        booResult = Convert.ToBoolean(item.ValueString);
                    }
                }
            }
            catch (Exception)
            { }

            return booResult;
        }
        
        /// <summary>
        /// Same rules as the id form, matched by Name.
        /// </summary>
        public bool GetValueBoolean(string name)
        {
            bool booResult = false;

            try
            {
                foreach (var item in this.RuleParameters)
                {
                    if (item.Name == name)
                    {
                        booResult = Convert.ToBoolean(item.ValueString);
                    }
                }
            }
            catch (Exception)
            { }

            return booResult;
        }

        /// <summary>
        /// Columns are Id (typed int), Name, the RuleParameter object itself, Caption and Value,
        /// with one row per parameter in list order; Refresh reads this layout back.
        /// </summary>
        public DataTable ToDataTable()
        {
            DataTable oDataTable = new DataTable();
            oDataTable.Columns.Add("Id", typeof(int));
            oDataTable.Columns.Add("Name");
            oDataTable.Columns.Add("RuleParameter", typeof(RuleParameter));
            oDataTable.Columns.Add("Caption");
            oDataTable.Columns.Add("Value");
            foreach (var item in this.RuleParameters)
            {
                object[] newRow =
                {
                    item.Id,
                    item.Name,
                    item,
                    item.Caption,
                    item.ValueString,
                };
                oDataTable.Rows.Add(newRow);
            }

            return oDataTable;
        }

        /// <summary>
        /// Copies edited values back. Rows are matched by Name, or by Id when every row has a null
        /// Name, and a value is copied only when exactly one row matches. An empty table changes
        /// nothing. An exception stops the loop, keeping any updates already made.
        /// </summary>
        public void Refresh(DataTable oDataTable)
        {
            try
            {
                if (oDataTable.Rows.Count == 0)
                    return;

                string nameRow = "Name";
                // Counts the rows whose Name is null; when that is every row, names cannot
                // identify anything and the int Id becomes the key.
                var dataView = new DataView(oDataTable, "Name is NULL", "", DataViewRowState.CurrentRows);
                if (dataView.Count == oDataTable.Rows.Count)
                    nameRow = "Id";

                DataView dataView2 = null;

                foreach (var item in this.RuleParameters)
                {
                    dataView2 = null;
                    if (nameRow == "Id")
                    {
                        // The enum is written as its integer value so it compares with the int Id
                        // column.
                        dataView2 = new DataView(oDataTable, "[Id]=" + Convert.ToInt32(item.Id).ToString(), "", DataViewRowState.CurrentRows);
                    }
                    else if (nameRow == "Name")
                    {
                        // Single quotes are doubled for the filter syntax, so a name such as it's
                        // becomes [Name]='it''s'.
                        dataView2 = new DataView(oDataTable, "[Name]='" + item.Name?.Replace("'", "''") + "'", "", DataViewRowState.CurrentRows);
                    }

                    // Zero or several matching rows leave the parameter unchanged.
                    if (dataView2 != null && dataView2.Count == 1)
                    {
                        item.ValueString = dataView2[0]["Value"].ToString();
                    }
                }
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Writes the set to the file named by the SerializationName field plus ".xml" through
        /// ApplicationData.SerializeXml; any exception is swallowed, so the caller gets no sign of
        /// failure.
        /// </summary>
        public void Serialize(string serializationName)
        {
            try
            {
                ApplicationData.SerializeXml(this, SerializationName + ".xml");
            }
            catch (System.Exception)
            { }
        }

        /// <summary>
        /// Loads serializationName plus ".xml" into a new set; any exception, including from a null
        /// RuleParameters list, returns null instead of a set.
        /// </summary>
        public static RuleParameterSet Init(string serializationName)
        {
            try
            {
                RuleParameterSet result = (RuleParameterSet)ApplicationData.DeserializeXml(typeof(RuleParameterSet), serializationName + ".xml");
                foreach(var param in result.RuleParameters)
                {
                    // DataType is not serialized, so it is restored here; Type.GetType with a name
                    // that has no assembly part finds only types in this assembly or the core
                    // library, and gives null otherwise.
                    param.DataType = Type.GetType(param.DataTypeString);
                }
                return result;
            }
            catch (System.Exception)
            { }

            return null;
        }
  }
}
