/*
 * Holds one rule parameter: a Revit BuiltInParameter id, a caption, its value as text and an
 * optional list of key/value choices. The value's type is kept both as a Type and as its string
 * form, because only the string is written to XML; SetDataType keeps the two in step.
 * SetDataSource turns the choices into a grid combo-box cell that stores each key and shows its
 * value.
 */
using AlvoNo.ElementExtentions.StorageClasses;
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace AlvoNo.Revit.RAS.Classes.Area
{
    public class RuleParameter
    {
        public BuiltInParameter Id;
        public string Name;
        public string Caption;
        public string ValueString;
        /// <summary>
        /// XmlSerializer skips this field; RuleParameterSet.Init rebuilds it from DataTypeString
        /// after loading.
        /// </summary>
        [XmlIgnore]
        public Type DataType;
        public string DataTypeString;
        public List<KeyValue> KeyValues;

        public RuleParameter() { }

        public void AddKeyValue(String Key, string Value)
	    {
            // The list is created on first use, so a parameter with no choices keeps KeyValues
            // null.
            if (KeyValues == null)
                KeyValues = new List<KeyValue>();
            KeyValues.Add(new KeyValue(Key, Value));
	    }

        /// <summary>
        /// Exact, case-sensitive match; a null, empty or whitespace key, or a null list, gives
        /// false.
        /// </summary>
        public bool ContainsKey(string key)
        {
            bool ret = false;

            if(string.IsNullOrWhiteSpace(key) == false)
            {
                if(KeyValues != null)
                {
                    foreach (var pair in KeyValues)
                    {
                        if(pair.Key == key)
                        {
                            ret = true;
                            break;
                        }
                    }
                }

            }

            return ret;
        }

        public void SetDataType(Type type)
        {
            DataType = type;
            DataTypeString = type.ToString();
        }

        /// <summary>
        /// Replaces the caller's cell variable with a new combo-box cell and leaves the old cell
        /// object alone; the loop reads KeyValues without a null check, so choices must exist.
        /// </summary>
        public void SetDataSource(ref System.Windows.Forms.DataGridViewCell cell)
        {
            var dataSource = new System.Data.DataTable();
            dataSource.Columns.Add("Key");
            dataSource.Columns.Add("Value");

            foreach (var pair in KeyValues)
            {
                dataSource.Rows.Add(new object[] { pair.Key, pair.Value });
            }

            var newCell = new System.Windows.Forms.DataGridViewComboBoxCell();
            newCell.DataSource = dataSource;
            newCell.ValueMember = "Key";
            newCell.DisplayMember = "Value";

            cell = newCell;
        }
    };
}
